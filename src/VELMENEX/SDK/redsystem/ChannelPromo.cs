/*
 * Empty base component that the promo entry ChannelPromo1 derives from.
 */
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.Proto;

namespace VELMENEX.SDK.redsystem
{
    public class ChannelPromo : MonoBehaviour
    {
        
    }
}
