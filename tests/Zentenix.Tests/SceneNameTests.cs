using Xunit;
using Zentenix;

namespace Zentenix.Tests
{
	public class SceneNameTests
	{
		[Fact]
		public void PatternsMapToTheSceneNameTheEngineLoads()
		{
			Assert.Equal("BuiltInPennant", SceneName.GetName(ScenePattern.Pennant_New));
			Assert.Equal("BaseballPlaybackBootstrap", SceneName.GetName(ScenePattern.Baseball));
			Assert.Null(SceneName.GetName(ScenePattern.HTViewer));
		}
	}
}
