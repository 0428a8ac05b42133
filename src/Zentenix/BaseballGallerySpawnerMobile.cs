/*
 * Builds a crowd from location data assigned in the inspector. Start waits for
 * BaseballPlaybackEngine.dataReady, reads the Transforms under "Gallery Animator" and gives
 * "GalleryPlane01_mobile" a copy of the first child's material. It then calls Spawn with white for
 * both teams. Spawn clears the previous parent, and SpawnGallery recolours the animator materials,
 * lowers their render queues and passes each priority group's share to the three-argument
 * overload.
 */
namespace Zentenix
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Baseball gallery spawner mobile.
    /// </summary>
    public class BaseballGallerySpawnerMobile : MonoBehaviour
    {
        [SerializeField]
        private BaseballGalleryLocationData referenceLocationData = null; // リファレンスデータ
        [SerializeField]
        private GameObject[] galleryPrefab = null;
        private GameObject galleryObjectParent;

        /// <summary>
        /// Index 0 is the "Gallery Animator" root itself, so the colour loops start at 1.
        /// </summary>
        private Transform[] gallerys;

        /// <summary>
        /// Start this instance.
        /// </summary>
        private IEnumerator Start()
        {
            while (!BaseballPlaybackEngine.dataReady)
            {
                yield return null;
            }

            this.gallerys = GameObject.Find("Gallery Animator").transform.GetComponentsInChildren<Transform>();

            {
                GameObject gallery = GameObject.Find("GalleryPlane01_mobile");
                // Renderer.material returns a per-renderer copy, so the plane gets its own
                // instance of child 1's material rather than the shared one.
                gallery.GetComponent<Renderer>().sharedMaterial = this.gallerys[1].GetComponent<Renderer>().material;

                // ギャラリー作成はデバッグ用なので共通チームを設定
                // （通常ではデータベースから取得したチームカラーから設定）
                Spawn(1, Color.white, Color.white);
            }
        }

        /// <summary>
        /// Spawn the specified numGallery, home and visitor.
        /// </summary>
        /// <param name="numGallery">Number gallery.</param>
        /// <param name="home">Home.</param>
        /// <param name="visitor">Visitor.</param>
        private void Spawn(int numGallery, Color home, Color visitor)
        {
            // 生成完了済みなら一旦削除する
            if (this.galleryObjectParent != null)
            {
                // The previous crowd is removed before SpawnGallery builds a new parent.
                GameObject.Destroy(this.galleryObjectParent);
                this.galleryObjectParent = null;
            }

            // Index 0 is home and index 1 is visitor, matching the two colour loops in
            // SpawnGallery.
            Color[] teamColor = new Color[2] { home, visitor, };
            this.SpawnGallery(numGallery, teamColor);
        }

        /// <summary>
        /// 観客席を指定数生成する.
        /// </summary>
        /// <param name="numGallery">Number gallery.</param>
        /// <param name="teamColor">Team color.</param>
        private void SpawnGallery(int numGallery, Color[] teamColor)
        {
            this.galleryObjectParent = new GameObject("GalleryParent");
            this.galleryObjectParent.transform.parent = this.transform;

            // ギャラリーアニメーションの設定
            // 球団ブロック毎に描画順序を下げる
            int order = 1;
            // The first half of the children (1 to Length / 2) take the home colour and the rest
            // take the visitor colour. With 9 transforms, children 1 to 4 are home and 5 to 8 are
            // visitor. Each queue is lowered by the child's index.
            for (; order <= this.gallerys.Length / 2; order++)
            {
                Material material = this.gallerys[order].GetComponent<Renderer>().sharedMaterial;
                material.color = teamColor[0];
                material.renderQueue -= order;
            }

            for (; order < this.gallerys.Length; order++)
            {
                Material material = this.gallerys[order].GetComponent<Renderer>().sharedMaterial;
                material.color = teamColor[1];
                material.renderQueue -= order;
            }

            int totalCount = 0;   // 総数

            for (int i = 0; i < this.referenceLocationData.prioritySize; i++)
            {
                int priorityNum = this.referenceLocationData.priorityNum[i];
                // A group gets people only when its rounded proportion reaches 1. With the
                // numGallery of 1 used by Start, priorityNum 600 of dataSize 1000 rounds 0.6 to 1,
                // while 400 rounds 0.4 to 0.
                int baseCount = Mathf.RoundToInt((float)priorityNum / this.referenceLocationData.dataSize * numGallery);

                if (baseCount > 0)
                {
                    // Passes the group's first seat index, its seat count and the number of people
                    // to place in it.
                    this.SpawnGallery(totalCount, priorityNum, baseCount);
                }
                else
                {
                    // 描画対象なし
                }

                // This is advanced even for skipped groups, so totalCount stays the start index of
                // the next group.
                totalCount += priorityNum;
            }
        }

        /// <summary>
        /// 観客席を指定数生成する.
        /// </summary>
        /// <param name="arrayIndex">Array index.</param>
        /// <param name="arrayNum">Array number.</param>
        /// <param name="numGallery">Number gallery.</param>
        private void SpawnGallery(int arrayIndex, int arrayNum, int numGallery)
        {
        }
    }
}
