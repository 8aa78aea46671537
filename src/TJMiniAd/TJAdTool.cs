/*
 * Declares the URLTYPE and ADTYPE enums in the TJMiniAd namespace.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
namespace TJMiniAd
{
    public enum URLTYPE
    {
        app,
        h5,
    }
    public enum ADTYPE { 
       icon,
        insert,
    }
}
