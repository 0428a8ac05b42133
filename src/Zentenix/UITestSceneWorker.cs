/*
 * Declares an empty scene worker whose Start and Update do nothing.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix
{
    public class UITestSceneWorker : SceneWorker
    {
        void Start(){}
        void Update(){}
    }
}
