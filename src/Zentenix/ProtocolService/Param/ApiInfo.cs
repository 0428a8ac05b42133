/*
 * A serializable pair of an API name string and its parameters as raw bytes.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class ApiInfo
    {
        public String apiName;
        public Byte[] apiParam;
    }
}
