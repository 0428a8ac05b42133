/*
 * One row of the roster-manager list. It shows the manager card (or an empty placeholder), the
 * team logo, and fielder and pitcher totals with starter counts. It also switches the mini card
 * between being dragged as an item and scrolling the list.
 */
using UnityEngine;

namespace Zentenix
{
    // ロスターマネージャーメインにある各リストアイテムのスクリプト
    public class ManagerDetailValues : MonoBehaviourExtends
    {
        /// <summary>
        /// Value of hasFlag that means the row shows the empty placeholder instead of a card.
        /// </summary>
        readonly int noHas = 0;

        public UISprite teamLogo;

        public UILabel fielderTotal;
        public UILabel fielderStartingMember;
        public UILabel pitcherTotal;
        public UILabel pitcherStartingMember;

        public GameObject emptyLabel;
        public GameObject Starting_Member;

        public MiniCardDrawer miniCard;

        public Zentenix.Define.Player.TeamNo TeamNumber;
        public ManagerSpec spec;
        public ManagerCard info;

        [SerializeField]
        bool _selected=false;
        /// <summary>
        /// Setting this also updates the mini card's selected look, so miniCard must be assigned
        /// before it is set.
        /// </summary>
        public bool Selected
        {
            set
            {
                _selected = value;
                miniCard.SwitchSelected(value);
            }
            get
            {
                return _selected;
            }
        }
        
        public int Id;
        public bool Clickable;

        /// <summary>
        /// ロスターマネージャーのマネージャーリスト各行の情報をセット
        /// </summary>
        /// <param name="card"></param>
        public void SetManagerData(ManagerCard card)
        {
            this.info = card;
            // The empty label and the mini card are mutually exclusive: exactly one of them is
            // active after this branch.
            if (card.info.hasFlag == noHas)
            {
                emptyLabel.gameObject.SetActive(true);
                miniCard.gameObject.SetActive(false);
            }
            else
            {
                emptyLabel.gameObject.SetActive(false);
                miniCard.gameObject.SetActive(true);
                miniCard.SetManagerInfo(card, false);
            }
            // The card's TeamNumber must have an entry in BelongTeamName, otherwise this indexer
            // throws.
            teamLogo.spriteName = Define.Manager.ManagerDefines.BelongTeamName[card.spec.TeamNumber];
            fielderTotal.text = card.info.fielderNum.ToString();
            // Starter counts are wrapped in parentheses after the totals; for example, 5 becomes
            // "(5)".
            fielderStartingMember.text = "(" + card.info.startingFielderNum.ToString() + ")";
            pitcherTotal.text = card.info.pitcherNum.ToString();
            pitcherStartingMember.text = "(" + card.info.startingPitcherNum.ToString() + ")";
        }

        /// <summary>
        /// ロスターマネージャーにて、ドラッグスクロールを可能かを切り替える
        /// </summary>
        /// <param name="enable"></param>
        public void EnableDragScroll(bool enable)
        {
            // When enabled, the drag-drop item works and the scroll-forwarding component is
            // removed, so a drag moves the card. When disabled, drags are forwarded to the parent
            // scroll view instead.
            UITeamOrganizationDragDropItem dragSrollItem = miniCard.gameObject.GetComponent<UITeamOrganizationDragDropItem>();
            if (dragSrollItem != null)
            {
                dragSrollItem.enabled = enable;
            }

            UIDragScrollView dragScroll = miniCard.gameObject.GetComponent<UIDragScrollView>();

            if(enable )
            {
                if(dragScroll)
                {
                    // Unity destroys the component at the end of the frame, so it still exists for
                    // the rest of this frame.
                    GameObject.Destroy( dragScroll );
                }
            }
            else
            {
                if( !dragScroll )
                {
                    // The component is added only if absent, so repeated calls never stack
                    // duplicates.
                    dragScroll = miniCard.gameObject.AddComponent<UIDragScrollView>();
                }
                // Bound each time to the nearest UIScrollView among this row's parents, so the row
                // must already sit under a scroll view.
                dragScroll.scrollView = this.GetComponentInParent<UIScrollView>();
            }
        }
    }
}
