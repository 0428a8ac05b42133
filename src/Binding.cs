using UnityEngine;

/// <summary>
/// Gives the native binding of the running platform: BindingAndroid on an Android device, the
/// plugin-less BindingPlugin anywhere else. Created on first use and kept.
/// </summary>
public static class Binding
{
    private static BindingPlugin instance;

    public static BindingPlugin Instance
    {
        get
        {
            if (instance == null)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    instance = new BindingAndroid();
                }
                else
                {
                    instance = new BindingPlugin();
                }
            }
            return instance;
        }
    }
}
