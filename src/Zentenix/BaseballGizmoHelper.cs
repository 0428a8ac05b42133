/*
 * Lets any code queue editor gizmos by key through static calls. The static methods forward to the
 * single registered instance, which stores a sphere or a polyline per key, and OnDrawGizmos draws
 * everything stored on each gizmo pass. Calling again with the same key replaces that entry, so
 * per-frame calls keep one shape per key. No member removes entries, so a shape stays until its
 * key is reused. The static methods carry Conditional("UNITY_EDITOR"), so without that symbol the
 * calls, arguments included, are compiled out.
 */
namespace Zentenix
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using UnityEngine;

	/// <summary>
    /// Gizmos 関数ユーティリティ
    /// </summary>
    public class BaseballGizmoHelper : MonoBehaviour
    {
        private class WireSphereData
        {
            public Vector3 center;
            public float size;
            public Color color;
        }

        private class LineData
        {
            /// <summary>
            /// Stored by reference, so later edits to the caller's list show up in the next draw.
            /// </summary>
            public List<Vector3> lines;
            public Color color;
        }

        /// <summary>
        /// Set by the most recent Awake and cleared in OnDestroy; the static methods do nothing
        /// while it is null.
        /// </summary>
        private static BaseballGizmoHelper instance;

        private Dictionary<string, WireSphereData> wireSphereDict = new Dictionary<string, WireSphereData>();

        private Dictionary<string, LineData> lineDict = new Dictionary<string, LineData>();

        private void Awake()
        {
            instance = this;
        }

        private void OnDestroy()
        {
            instance = null;
        }

        /// <summary>
        /// ギズモ描画
        /// </summary>
        void OnDrawGizmos()
        {
            // 球の描画
            foreach (KeyValuePair<string, WireSphereData> pair in wireSphereDict)
            {
                Gizmos.color = pair.Value.color;
                Gizmos.DrawWireSphere(pair.Value.center, pair.Value.size);
            }

            // 線の描画
            foreach (KeyValuePair<string, LineData> pair in lineDict)
            {
                // The points form a polyline through consecutive entries, so fewer than two points
                // draw nothing and four points draw three segments.
                if (pair.Value.lines.Count > 1)
                {
                    Gizmos.color = pair.Value.color;

                    for (int i = 0; i < pair.Value.lines.Count - 1; i++)
                    {
                        Gizmos.DrawLine(pair.Value.lines[i], pair.Value.lines[i + 1]);

                    }
               }
            }
        }

        /// <summary>
        /// ワイヤー球描画
        /// </summary>
        public void DrawWireSphereInternal(string key, Vector3 center, float size, Color color) 
        {
            // Updating the fields in place keeps one entry per key, whereas Add would throw on a
            // duplicate key.
            if (wireSphereDict.ContainsKey(key))
            {
                wireSphereDict[key].center = center;
                wireSphereDict[key].size = size;
                wireSphereDict[key].color = color;
            }
            else
            {
                WireSphereData data = new WireSphereData();
                data.center = center;
                data.size = size;
                data.color = color;

                wireSphereDict.Add(key, data);
            }
        }

        /// <summary>
        /// 線描画
        /// </summary>
        private void DrawLinesInternal(string key, List<Vector3> lines, Color color)
        {
            if (lineDict.ContainsKey(key))
            {
                lineDict[key].lines = lines;
                lineDict[key].color = color;
            }
            else
            {
                LineData data = new LineData();
                data.lines = lines;
                data.color = color;

                lineDict.Add(key, data);
            }
        }

        /// <summary>
        /// ワイヤー球描画
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="center">中心</param>
        [Conditional("UNITY_EDITOR")]
        public static void DrawWireSphere(string key, Vector3 center)
        {
            if (instance != null)
            {
                // This overload uses radius 0.2 and white.
                instance.DrawWireSphereInternal(key, center, 0.2f, Color.white);
            }
        }

        /// <summary>
        /// ワイヤー球描画
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="center">中心</param>
        [Conditional("UNITY_EDITOR")]
        public static void DrawWireSphere(string key, Vector3 center, float size, Color color)
        {
            if (instance != null)
            {
                instance.DrawWireSphereInternal(key, center, size, color);
            }
        }

        /// <summary>
        /// 線描画
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="lines">頂点配列</param>
        [Conditional("UNITY_EDITOR")]
        public static void DrawLines(string key, List<Vector3> lines, Color color)
        {
            if (instance != null)
            {
                instance.DrawLinesInternal(key, lines, color);
            }
        }
    }
}
