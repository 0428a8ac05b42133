/*
 * Colours the three base-runner markers. SetRunners ignores any array whose length is not 4 and
 * skips index 0. For indexes 1 to 3 it uses activeColor when the value is zero or more and
 * inactiveColor when it is negative.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballUISceneRunners : MonoBehaviour
    {
        [SerializeField]
        private UITexture[] runner;

        [SerializeField]
        private Color activeColor;

        [SerializeField]
        private Color inactiveColor;


        void Start()
        {

        }

        void Update()
        {

        }

        private void SetRunners(int[] r)
        {

            if (r.Length != 4)
            {
                return;
            }
            else
            {
                for (int i = 1; i < 4; ++i)
                {

                    if (r[i] >= 0)
                    {
                        runner[i].color = activeColor;
                    }
                    else
                    {
                        runner[i].color = inactiveColor;
                    }
                }
            }


        }

    }
}
