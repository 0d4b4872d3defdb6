/*
 * Adds a string extension that matches an output-mode name against three Property.OUTPUTMODE
 * values (PDF, EXCELX and MHTML), ignoring case, and reports whether one matched.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public static class Extensions
    {
        /// <summary>
        /// OUTPUTMODE文字列.
        /// </summary>
        /// <param name="strmode">The strmode<see cref="string"/>.</param>
        /// <param name="omode">The omode<see cref="Property.OUTPUTMODE"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public static bool TryParse(this string strmode, out Property.OUTPUTMODE omode)
        {
            bool ret = false;
            List<Property.OUTPUTMODE> lst_mode = new List<Property.OUTPUTMODE>(){
                Property.OUTPUTMODE.PDF,
                Property.OUTPUTMODE.EXCELX,
                Property.OUTPUTMODE.MHTML
            };
            
            // Both sides are lowercased before comparing, so "Pdf", "PDF" and "pdf" all select
            // PDF; a null strmode throws here.
            string modestr = strmode.ToLower();

            // omode stays INVALID for any text that names none of the three listed modes,
            // including other OUTPUTMODE members that are not in the list.
            omode = Property.OUTPUTMODE.INVALID;
            // The loop does not stop at a match; it checks each listed mode.
            foreach (Property.OUTPUTMODE mode in lst_mode)
            {
                if (mode.ToString().ToLower().Equals(modestr))
                {
                    omode = mode;
                    ret = true;
                }
            }
            return ret;
        }

    }
}
