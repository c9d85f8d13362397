/*
 * Declares custom attributes that attach metadata to object properties: value ranges, editable
 * descriptions, data types, linked variable names, list and property positions, reference keys,
 * units of measure, decimals and several on/off flags. Each attribute stores its constructor
 * arguments in public fields and has no behaviour of its own, apart from the Update methods of the
 * two description attributes.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    #region ATTRIBUTI
    public class RangeAttribute : Attribute
    {
        public string range;

        public RangeAttribute(string range)
        {
            this.range = range;
        }
    }

    public class WDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        public WDescriptionAttribute(string description) : base(description) { }

        /// <summary>
        /// Writes the inherited protected DescriptionValue, so from then on the Description
        /// property of this attribute instance returns the new text.
        /// </summary>
        public void Update(string description)
        {
            DescriptionValue = description;
        }
    }

    public class TypeAttribute : Attribute
    {
        /// <summary>
        /// The values number 0 to 4 in declared order, so non_definito is also the default value of
        /// a field of this enum type.
        /// </summary>
        public enum type { non_definito, stringa, intero, decimale, logico };

        public type tipo;

        public TypeAttribute(type tipo)
        {
            this.tipo = tipo;
        }
    }

    public class csiVarAttribute : Attribute
    {
        public string csivar;

        public csiVarAttribute(string csivar)
        {
            this.csivar = csivar;
        }
    }

    public class PositionAttribute : Attribute
    {
        public int list_pos;
        public int prop_pos;
        public int modlist_pos;

        /// <summary>
        /// Delegates with prop_pos -1, and the two-argument constructor then copies list_pos into
        /// modlist_pos. For example, Position(3) gives list_pos 3, prop_pos -1 and modlist_pos 3.
        /// </summary>
        public PositionAttribute(int list_pos) : this(list_pos, -1) { }

        public PositionAttribute(int list_pos, int prop_pos)
        {
            this.list_pos = list_pos;
            this.prop_pos = prop_pos;
            // When no separate value is given, modlist_pos takes the same value as list_pos.
            modlist_pos = list_pos;
        }

        /// <summary>
        /// The only form that lets modlist_pos differ from list_pos.
        /// </summary>
        public PositionAttribute(int list_pos, int prop_pos, int modlist_pos)
        {
            this.list_pos = list_pos;
            this.prop_pos = prop_pos;
            this.modlist_pos = modlist_pos;
        }
    }

    public class RefKeyAttribute : Attribute
    {
        public int refType;
        public string refValue;

        public RefKeyAttribute(int refType, string refValue)
        {
            this.refType = refType;
            this.refValue = refValue;
        }
    }

    public class FilterColorAttribute : Attribute
    {
        public bool bActive;

        public FilterColorAttribute(bool bActive)
        {
            this.bActive = bActive;
        }
    }

    public class JsonAttribute : Attribute
    {
        public bool bActive;

        public JsonAttribute(bool bActive)
        {
            this.bActive = bActive;
        }
    }

    public class RefreshAttribute : Attribute
    {
        public csiRefreshMode mode;

        /// <summary>
        /// The chain ends at (true, false, false): extension refresh on, 2D and 3D redraw off.
        /// </summary>
        public RefreshAttribute() : this(true) { }

        public RefreshAttribute(bool bExtension) : this(bExtension, false, false) { }

        public RefreshAttribute(bool bExtension, bool bDraw2D, bool bDraw3D)
        {
            // All three flags are bundled into one csiRefreshMode, which is the only state this
            // attribute keeps.
            mode = new csiRefreshMode(bExtension, bDraw2D, bDraw3D);
        }
    }

    public class WriteModeAttribute : Attribute
    {
        public writeMode tipo;

        public WriteModeAttribute(writeMode tipo)
        {
            this.tipo = tipo;
        }
    }

    public class ExtendedAttribute : Attribute
    {
        public bool bEsteso;

        /// <summary>
        /// The parameterless form means the property is extended (bEsteso true).
        /// </summary>
        public ExtendedAttribute() : this(true) { }

        public ExtendedAttribute(bool bEsteso)
        {
            this.bEsteso = bEsteso;
        }
    }

    public class SdMAttribute : Attribute
    {
        /// <summary>
        /// Every constructor adds at least two entries, so indexes 0 and 1 are always present. Only
        /// the three-unit form adds a third.
        /// </summary>
        public List<uSdM> udm = new List<uSdM>();

        /// <summary>
        /// A single unit is stored twice, once in each slot.
        /// </summary>
        public SdMAttribute(uSdM si) : this(si, si) { }

        /// <summary>
        /// The number (1 or -3 in the callers) is not kept: the unit is the same in both modes.
        /// </summary>
        public SdMAttribute(uSdM si, int scale) : this(si, si) { }

        /// <summary>
        /// Entries are stored in argument order: si at index 0 and sa at index 1.
        /// </summary>
        public SdMAttribute(uSdM si, uSdM sa)
        {
            udm.Add(si);
            udm.Add(sa);
        }

        public SdMAttribute(uSdM si, uSdM sa, uSdM si2)
        {
            udm.Add(si);
            udm.Add(sa);
            udm.Add(si2);
        }
    }

    public class DecimalAttribute : Attribute
    {
        public int dec;

        public DecimalAttribute(int dec)
        {
            this.dec = dec;
        }
    }

    public class UDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        public UDescriptionAttribute(string description) : base(description) { }

        /// <summary>
        /// Same mechanism as WDescriptionAttribute.Update: overwrites the protected
        /// DescriptionValue of this instance.
        /// </summary>
        public void Update(string description)
        {
            DescriptionValue = description;
        }
    }

    public class csiFlagsAttribute : Attribute
    {
        public bool bModify = true;
        public bool bCalculate = true;

        /// <summary>
        /// Both flags are taken from the arguments.
        /// </summary>
        public csiFlagsAttribute(bool bModify, bool bCalculate)
        {
            this.bModify = bModify;
            this.bCalculate = bCalculate;
        }
    }

    public class DBAttribute : Attribute
    {
        public bool bNotDBColumn;

        public DBAttribute(bool bNotDBColumn)
        {
            this.bNotDBColumn = bNotDBColumn;
        }
    }
    #endregion
}
