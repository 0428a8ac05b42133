/*
 * One icon in the team circle, made of three optional child objects: a question mark, a team logo
 * sprite and an effect. It starts showing only the question mark. SetStatus shows the logo for a
 * team id of zero or more and the question mark for a negative id, and turns the effect on for the
 * current slot.
 */
using UnityEngine;

namespace Zentenix
{
    public class GekitoJapanTeamCircleIcon : AppUIControl
    {
        private GameObject m_questionObject;
        private GameObject m_teamLogoObject;
        private GameObject m_effectObject;
        private UISprite m_teamLogoSprite;

        public GekitoJapanTeamCircleIcon(GameObject rootObject) : base(rootObject)
        {
            m_questionObject = rootObject.FindChild("Question", true);
            if (m_questionObject != null)
            {
                m_questionObject.SetActive(true);
            }

            m_teamLogoObject = rootObject.FindChild("Team_Logo", true);
            if (m_teamLogoObject != null)
            {
                // The sprite is cached once, so SetStatus only swaps its sprite name.
                m_teamLogoSprite = m_teamLogoObject.GetComponent<UISprite>();
                m_teamLogoObject.SetActive(false);
            }

            m_effectObject = rootObject.FindChild("Effect", true);
            if (m_effectObject != null)
            {
                m_effectObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only hides the question mark. The logo and effect keep whatever state they already had.
        /// </summary>
        public void Open()
        {
            if (m_questionObject != null)
            {
                m_questionObject.SetActive(false);
            }
        }

        public void SetStatus(int npbTeamId, bool isCurrent)
        {
            if (m_questionObject != null)
            {
                m_questionObject.SetActive(npbTeamId < 0);
            }

            if (m_teamLogoObject != null)
            {
                m_teamLogoObject.SetActive(0 <= npbTeamId);

                if (m_teamLogoSprite != null && 0 <= npbTeamId)
                {
                    // A non-negative id is cast to TeamNo, and TeamLogoManager supplies the small
                    // logo sprite name for it.
                    string spriteName = TeamLogoManager.GetNpbSmallSpriteName((Define.Player.TeamNo)npbTeamId);
                    m_teamLogoSprite.spriteName = spriteName;
                }
            }

            if (m_effectObject != null)
            {
                m_effectObject.SetActive(isCurrent);
            }
        }

    }
}
