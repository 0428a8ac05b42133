/*
 * Shows whichever card face is nearer the card camera and hides the other on each frame. It
 * enables the rotation button's click sound and UIButton only while the card is not mid-turn.
 * Start turns the back 180 degrees about Y so it faces away from the front.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// カードを回転させる時に、正面と裏面が入れ替わる様にするスクリプト。
    /// </summary>
    public class ReversibleCard : MonoBehaviourExtends
    {
        public Camera CardCamera;

        public GameObject front;

        public GameObject back;

        public GameObject buttonRotation;

        UIPlayCriSound clickSound;

        UIButton cardButton;

        void Start()
        {
            // カードの裏面を回転させる。
            if (front != null && back != null)
            {
                back.transform.Rotate(0, 180, 0);
            }

            if (buttonRotation != null)
            {
                clickSound = buttonRotation.GetComponent<UIPlayCriSound>();
                cardButton = buttonRotation.GetComponent<UIButton>();
            }
        }

        void Update()
        {
            if ( front != null && back != null && CardCamera != null )
            {
                // > cameraとの距離を測ってfalse true判定をする
                float frontDist = Vector3.Distance(this.CardCamera.transform.position, front.transform.position);
                float backDist = Vector3.Distance(this.CardCamera.transform.position, back.transform.position);
                // The back is shown only when it is strictly nearer: front 10 units away and back
                // 9.5 shows the back, while equal distances keep the front.
                bool coordinates = false;

                if (backDist < frontDist)
                {
                    coordinates = !coordinates;
                }


                // Compares the local rotation quaternion's y component exactly, so only those two
                // stored values, such as 0 for the identity rotation, enable the button and sound;
                // any partial turn disables them.
                if (this.gameObject.transform.localRotation.y == 0 || this.gameObject.transform.localRotation.y == -1){
                    if (clickSound != null)
                    {
                        clickSound.enabled = true;
                    }
                    if (cardButton != null)
                    {
                        cardButton.enabled = true;
                    }
                }
                else
                {
                    if (clickSound != null)
                    {
                        clickSound.enabled = false;
                    }
                    if (cardButton != null)
                    {
                        cardButton.enabled = false;
                    }
                }
                front.SetActive(!coordinates);
                back.SetActive(coordinates);
            }
        }
    }

}
