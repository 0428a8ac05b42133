/*
 * Lets the player pick a purchase count on a scrolling list of number labels and returns it
 * through Close. CoOpen shows as many labels as maxCount allows and centres the list on the
 * current count. Decide returns the number on the centred label, and Cancel returns the count the
 * window was opened with.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class ShopBuySelectNum : UIElement
    {
        [Serializable]
        public class ButtonGroup
        {
            public UIButton Decide;
            public UIButton Cancel;
        }

        public class Param
        {
            public int currentCount;
            public int maxCount;

            /// <summary>
            /// With these defaults, an open without a Param shows one selectable number, centred on
            /// 1.
            /// </summary>
            public Param()
            {
                this.currentCount = 1;
                this.maxCount = 1;
            }
        }

        public ButtonGroup Buttons;
        public UIScrollView scrollView;
        private Param param;
        [SerializeField] private UILabel[] numberLabel;

        private void Start()
        {
            EventDelegate.Add(Buttons.Decide.onClick, OnClick);
            EventDelegate.Add(Buttons.Cancel.onClick, OnClick);
        }

        private void Update()
        {
        }

        protected override IEnumerator CoOpen(object o)
        {
            param = o as Param;
            if (param == null) {
                param = new Param();
            }

            // Labels past the ceiling are hidden: maxCount 3 with 10 labels leaves labels 0 to 2
            // active and labels 3 to 9 inactive.
            int max = Mathf.Min(param.maxCount, numberLabel.Length);
            int index = 0;
            for (; index < max; index++) {
                numberLabel[index].gameObject.SetActive(true);
            }

            for (; index < numberLabel.Length; index++) {
                numberLabel[index].gameObject.SetActive(false);
            }

            scrollView.ResetPosition();
            // currentCount is 1-based, so count 1 centres label 0.
            scrollView.centerOnChild.CenterOn(numberLabel[param.currentCount - 1].transform);

            yield return StartCoroutine( base.CoOpen( o ) );
        }

        public void OnClick()
        {
            if (UIButton.current == Buttons.Decide) {
                SeHandler.Instance.Play(SeHandler.Type.UIDecideSimple);
                Close(GetSelectedCount());
            }
            else if (UIButton.current == Buttons.Cancel) {
                Basic.AllowInput = false;

                SeHandler.Instance.Play(SeHandler.Type.UICancel);
                Close(this.param.currentCount);
            }
        }

        private int GetSelectedCount()
        {
            if (scrollView != null) {
                UILabel curLabel = scrollView.centerOnChild.centeredObject.GetComponent<UILabel>();
                int tmpNum = 0;
                // The count comes from the centred label's text; text that does not parse as an
                // int falls back to the count given at open.
                return int.TryParse(curLabel.text, out tmpNum) ? tmpNum : param.currentCount;
            } else {
                return param.currentCount;
            }
        }
    }
}
