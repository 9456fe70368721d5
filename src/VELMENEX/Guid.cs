/*
 * Produces a new random identifier formatted as 32 lowercase hex digits with no hyphens.
 */
using System;
using UnityEngine;

namespace VELMENEX
{
    public class Guid
    {
        public static string New()
        {
            return System.Guid.NewGuid().ToString("n");
        }
    }
}
