// Stand-in for the PrefabEvolution editor plugin (PrefabEvolution.BaseExposedData): plain .NET code so the client builds without the plugin.
// The tree carries only part of the vendored plugin; its base class of exposed-property entries is absent.
// ExposedPropertyGroup, the only subclass, keys its fold-out state by Id, so Id is all it holds.
namespace PrefabEvolution
{
	[System.Serializable]
	public class BaseExposedData
	{
		/// <summary>Identifier of the entry, unique within one prefab's exposed properties.</summary>
		public int Id;
	}
}
