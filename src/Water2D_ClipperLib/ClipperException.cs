/*
 * Declares an internal exception whose only content is a text description.
 */
using System;

namespace Water2D_ClipperLib
{
    internal class ClipperException : System.Exception
    {
        public ClipperException(string description) : base(description) { }
    }
}
