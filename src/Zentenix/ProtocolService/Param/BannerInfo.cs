/*
 * A serializable banner entry with a url, two integer transition values, a path, and start and end
 * times kept as strings.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BannerInfo
    {
        public String url;
        public Int32 transition1;
        public Int32 transition2;
        public String path;
        public String startTime;
        public String endTime;
    }
}
