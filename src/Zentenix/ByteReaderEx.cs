/*
 * Extends the base reader with a tab-separated parser. Each call reads the next line, converts the
 * two characters backslash-n into real newlines, and splits the line on tabs.
 */
using UnityEngine;

namespace Zentenix
{
    public class ByteReaderEx : ByteReader
    {
        public ByteReaderEx(byte[] bytes)
            : base(bytes) { }

        public ByteReaderEx(TextAsset asset)
            : base(asset) { }

        /// <summary>
        /// This list is shared by every instance. ReadTSV clears and refills it, so a returned list
        /// is only valid until the next call.
        /// </summary>
        private static BetterList<string> mTemp = new BetterList<string>();
        /// <summary>
        /// <para>終端文字が Return ではなく NewLine で実装</para>
        /// </summary>
        public BetterList<string> ReadTSV()
        {
            mTemp.Clear();
            string ln;
            int wordStart = 0;

            while (canRead)
            {
                ln = ReadLine(true);
                if (ln == null) return null;

                ln = ln.Replace("\\n", "\n");

                wordStart = 0;
                for (int i = wordStart, imax = ln.Length; i < imax; ++i)
                {
                    char ch = ln[i];

                    if (ch == '\t')
                    {
                        mTemp.Add(ln.Substring(wordStart, i - wordStart));
                        wordStart = i + 1;
                    }
                }

                // A line that ends in a tab adds no empty last field: "a<tab>b<tab>" gives two
                // fields. An empty line gives an empty list.
                if (wordStart < ln.Length)
                    mTemp.Add(ln.Substring(wordStart, ln.Length - wordStart));

                return mTemp;
            }
            return null;
        }
    }
}
