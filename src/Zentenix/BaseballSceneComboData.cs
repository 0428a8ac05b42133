/*
 * Stores a combo type with its rate kept both as the given integer and as that integer divided by
 * ten.
 */
using System;
using UnityEngine;

namespace Zentenix
{
    [Serializable]
    public class BaseballSceneComboData
    {
        public const float DIGIT = 10f;
        public int m_type = 0;
        public int m_rateInt = 0;
        public float m_rate = 0;
        public BaseballSceneComboData(int type, int rate)
        {
            m_type = type;
            m_rateInt = rate;
            // Dividing by a float keeps fractions, so rate 15 gives 1.5.
            m_rate = rate / DIGIT;
        }
    }

}
