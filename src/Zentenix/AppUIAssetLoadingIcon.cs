/*
 * Wraps one copy of a progress-bar prefab loaded from Resources and drives the NGUI slider on it.
 * InitializeSystem has to run before either Create overload, because both instantiate the shared
 * static prefab; FinalizeSystem drops that reference again. Each Create parents a new copy under
 * the given object and returns null when no object comes back. SetProgress and GetProgress then
 * write and read the slider, and Destroy removes the instance's game object.
 */
using UnityEngine;

namespace Zentenix
{
public class AppUIAssetLoadingIcon : AppUIControl
{
	static readonly string ASSET_LOADING_ICON_PREFAB_PATH = "BuiltIn_Prefabs/AssetBundleProgressBar";
	
	private static UnityEngine.GameObject m_iconPrefab = null;
	private UISlider m_uiSliderProgressBar = null;
	
	public AppUIAssetLoadingIcon() :  base() 
	{
	}

	/// <summary>
	/// Looks for the slider only on the root object passed in, not on its children; without one,
	/// SetProgress does nothing and GetProgress reports 0.
	/// </summary>
	public AppUIAssetLoadingIcon( GameObject go )
		: base(go)
	{
		m_uiSliderProgressBar = go.GetComponent<UISlider>();
		if(m_uiSliderProgressBar!=null)
		{
			m_uiSliderProgressBar.value=0.0f;
		}
	}
	
	public static void InitializeSystem() 
	{
		m_iconPrefab = (GameObject)Resources.Load(ASSET_LOADING_ICON_PREFAB_PATH);
	}
	
	public static void FinalizeSystem() 
	{
		if(m_iconPrefab!=null)
		{
			m_iconPrefab=null;
		}
	}
	
	public static AppUIAssetLoadingIcon Create(UnityEngine.GameObject parentObject ) 
	{
        AppUIAssetLoadingIcon icon = null;
        // The copy takes the parent's layer here, while the UIElement overload below leaves the
        // layer as its AddChild set it.
        GameObject iconGameObject = NGUITools.AddChild(parentObject, m_iconPrefab );
		if(iconGameObject!=null)
		{
            iconGameObject.layer = parentObject.layer;
			icon = new AppUIAssetLoadingIcon(iconGameObject);
		}
		return icon;
	}

    public static AppUIAssetLoadingIcon Create(UIElement uiElement, UnityEngine.GameObject parentObject)
    {
        AppUIAssetLoadingIcon icon = null;
        GameObject iconGameObject = uiElement.AddChild(parentObject, m_iconPrefab);
        if (iconGameObject != null)
        {
            icon = new AppUIAssetLoadingIcon(iconGameObject);
        }
        return icon;
    }
	
	/// <summary>
	/// Only the game object is destroyed and the reference cleared, so a second call on the same
	/// icon finds null and does nothing.
	/// </summary>
	public static void Destroy(AppUIAssetLoadingIcon icon ) 
	{
		if(icon.m_gameObject!=null)
        {
            UnityEngine.GameObject.Destroy(icon.m_gameObject);
            icon.m_gameObject=null;
        }
	}
	
	private void Finalize()
	{
		
	}
	
	public void SetProgress(float progress ) 
	{
		if(m_uiSliderProgressBar!=null)
		{
			m_uiSliderProgressBar.value=progress;
		}
	}
	
	public float GetProgress() 
	{
        if (m_uiSliderProgressBar != null)
        {
            return m_uiSliderProgressBar.value;
        }
        return 0.0f;
	}
}
}
