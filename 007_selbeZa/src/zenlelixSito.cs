/*
 * Describes a site: its comune, province, free-text description, geographic position and altitude,
 * all stored as named variables on the base object. find handles the editor lookup for Comune. It
 * opens a list of objects of type 108, then reads the object currently selected there. From it,
 * find fills the province, altitude and description and returns the selected name as the new
 * Comune value. Any other property passed to find gets its value back unchanged.
 */
using System.ComponentModel;
using System;

namespace selbeZa
{
    public class zenlelixSito :zenlelixObject  
    {
        public zenlelixSito(zenlelixComponent component) : base(component,0) 
        {

        }
        public zenlelixSito(zenlelixComponent component, int index) : base(component, index)
        {
        }
        /// <summary>
        /// bInit is ignored, so this matches the two-argument constructor.
        /// </summary>
        public zenlelixSito(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
        }
        public override string objectName()
        {
            return "Sito";
        }
        public override string objectListName()
        {
            return "Siti";
        }
        public override int zenlelixType()
        {
            return 255;
        }
        public override int getIcon(int mode)
        {
            return 457;
        }
        public override bool isSingle()
        {
            return true;
        }
        //================================================================
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Description("Comune"), Category("A) Generale")]
        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }
        //================================================================
        [DisplayName("Provincia"),
            Description("Provincia"), Category("A) Generale")]
        public string Prov
        {
            get { return getVarS("Prov"); }
            set { setVar("Prov", value); }
        }
        //================================================================
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter)),
            Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        //================================================================
        [Editor(typeof(edsLatLonEditor), typeof(System.Drawing.Design.UITypeEditor)),
            DisplayName("Latitudine e longitudine"),
            Description("Latitudine e longitudine"),
            Category("A) Generale"),
        ]
        public LatLon PosizioneGeo
        {
            // Each read builds a new LatLon from the stored string. A change made to the returned
            // value is kept only if it is assigned back through the setter.
            get 
            {
                return new LatLon(getVarS("PosizioneGeo"));
            }
            // The position is stored as text, so a round trip depends on the LatLon constructor
            // parsing what LatLon.ToString produces.
            set { setVar("PosizioneGeo", value.ToString()); }
        }
        //================================================================
        [Description("Altitudine s.l.m."),
            Category("A) Generale")]
        public double Altitudine
        {
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }
        //================================================================
        public override string find(object sender, string varname, string value)
        {
            // Only the "Comune" variable triggers a lookup; the other names fall through to the
            // final return.
            if(varname.Equals("Comune"))
            {
                zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
                // The selection must happen before the next line, which reads whatever object of
                // type 108 is current once the list editor returns.
                cmd.SelectByListEditor("Seleziona da lista comuni", 108, "", true);

                // The direct cast throws if the current object is not a zenlelixComune; a null
                // result skips the updates.
                zenlelixComune comune = (zenlelixComune)component.getObject(108, component.getCurrentObject(108));
                if (!object.Equals(comune, null))
                { 
                    // Prov, Altitudine and Descrizione are overwritten as a side effect before the
                    // name is returned. Example: a comune named "Roma" sets Descrizione to "Comune
                    // di Roma".
                    Prov = comune.Provincia ;
                    Altitudine = comune.Altitudine;
                    Descrizione = "Comune di " + comune.Nome ;
                    return comune.Nome;
                }
                // When nothing is found, the result is an empty string, not the value passed in.
                return "";
            }
            return value;
        }
        //================================================================
    }
}
