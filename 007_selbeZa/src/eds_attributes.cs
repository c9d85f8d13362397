/*
 * Declares attributes that attach values to members: a decimal count, a description that can be
 * changed later, modify and calculate flags, and a flag marking a member as not being a database
 * column.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class DecimalAttribute : Attribute
    {
        public int dec;
        public DecimalAttribute(int dec)
        {
            this.dec = dec;
        }
    }
    public class UDescriptionAttribute : DescriptionAttribute
    {
        public UDescriptionAttribute(string description) : base(description) { }
        /// <summary>
        /// DescriptionValue is the protected backing field of DescriptionAttribute, so after Update
        /// the Description property returns the new text.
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
        public csiFlagsAttribute(bool bModify, bool bCalculate)
        {
            this.bModify = bModify;
            this.bCalculate = bCalculate;
        }
    }
    public class DBAttribute : Attribute
    {
        public bool bNotDBColumn = false;
        public DBAttribute(bool bNotDBColumn)
        {
            this.bNotDBColumn = bNotDBColumn;
        }
    }
}
