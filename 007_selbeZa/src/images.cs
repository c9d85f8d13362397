/*
 * Collects as images every resource of the current culture's resource set, searching parent
 * cultures, whose key starts with an underscore, in the set's enumeration order; when no set is
 * available the array is empty.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Drawing;

namespace selbeZa
{
    public static class images
    {
        public static Image[] getButtonsImageList()
        {
            List<Image> aout = new List<Image>();
            ResourceSet resourceSet = selbeZa.Properties.Resources.ResourceManager.GetResourceSet(CultureInfo.CurrentCulture, false, true);
            if (resourceSet != null)
            {
                foreach (DictionaryEntry entry in resourceSet)
                {
                    string resourceKey = (string)entry.Key;
                    object resource = entry.Value;
                    if (resourceKey.StartsWith("_"))
                    {
                        // A resource with an underscore key that is not an Image makes this cast
                        // throw.
                        aout.Add((Image)resource);
                    }
                }
            }
            return aout.ToArray();
        }
    }
}
