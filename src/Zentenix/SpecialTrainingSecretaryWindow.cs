/*
 * A window that plays sound effect 218 when Open is called and closes itself one second after its
 * onOpen event fires.
 */
using UnityEngine;
using System.Collections;

namespace Zentenix
{
    public class SpecialTrainingSecretaryWindow : AppUIWindow
    {
        public SpecialTrainingSecretaryWindow( AppUIControl parent, GameObject go ) : base( parent, go, Type.None, true, true )
        {
            InitializeUI();
        }

        override public void Dispose()
        {
            base.Dispose();
        }

        public void InitializeUI()
        {
            onOpen += OnOpen;
        }

        public override void Open( object args )
        {
            PlaySE(218);
            base.Open();
        }

        IEnumerator CoWait()
        {
            // WaitForSeconds uses scaled time, so a time scale of zero delays the close.
            yield return new WaitForSeconds(1f);

            Close();
        }

        void OnOpen( object sender, object args )
        {
            ApplicationCore.Instance.StartCoroutine(this.CoWait());
        }
    }
}
