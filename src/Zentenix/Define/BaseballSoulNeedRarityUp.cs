/*
 * Defines a four-value Type whose Normal and Legend values match BaseballSoulDropBaseManager.Type.
 */
using System;

namespace Zentenix.Define
{
    public class BaseballSoulNeedRarityUp
    {
        public enum Type
        {
            Normal = 0,
            Legend = 1,
            Manager = 2,
            LegendManager = 3,
        }
    }
}
