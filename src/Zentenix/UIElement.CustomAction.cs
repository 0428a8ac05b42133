using UnityEngine;

namespace Zentenix
{
  public partial class UIElement
  {
    /// <summary>
    /// Runs the custom action: the coroutine method of this element (or of a subclass) named
    /// customAction, given o. With no name there is nothing to run, and the caller waits one
    /// frame.
    /// </summary>
    /// <param name="customAction">Name of the coroutine method.</param>
    /// <param name="o">O.</param>
    public Coroutine CustomAction(string customAction, object o = null)
    {
      if (string.IsNullOrEmpty(customAction))
        return null;
      return StartCoroutine(customAction, o);
    }
  }
}
