/*
 * Defines a two-value Type, with Normal as 0 and Legend as 1.
 */
using System;

namespace Zentenix.Define
{
    public class BaseballSoulDropBaseManager
    {
        public enum Type
        {
            Normal = 0,
            Legend = 1,
        }
    }
}
