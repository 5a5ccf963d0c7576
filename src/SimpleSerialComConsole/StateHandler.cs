/*
 * Plain data holders for controller input. ToasterState has one flag per toaster control,
 * ShoeState has LeftToe, LeftBack, RightToe and RightBack, and ToasterEvent wraps a ToasterState
 * as EventArgs.
 */
using UnityEngine;
using System;

namespace SimpleSerialComConsole
{
    public class ToasterEvent:EventArgs
    {
        public ToasterState t;
        public ToasterEvent(ToasterState t)
        {
            this.t = t;
        }
    }

    public class ToasterState 
    {
        public bool Lever, Bagel, Frozen, Cancel, Left, Mid, Right;
        /// <summary>
        /// Joins the names of the set flags in declaration order, each followed by a space; with no
        /// flag set the result is empty.
        /// </summary>
        public override string ToString()
        {
            string output="";
            if (Lever)
            {
                output += "Lever ";
            }
            if (Bagel)
            {
                output += "Bagel ";
            }
            if (Frozen)
            {
                output += "Frozen ";
            }
            if (Cancel)
            {
                output += "Cancel ";
            }
            if (Left)
            {
                output += "Left ";
            }
            if (Mid)
            {
                output += "Mid ";
            }
            if (Right)
            {
                output += "Right ";
            }
            return output;
        }
    }
    public class ShoeState
    {
        public bool LeftToe, LeftBack, RightToe, RightBack;
    }
}
