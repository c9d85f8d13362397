/*
 * Models an electrical branch (type 599) as a flow segment. Its origin can be type 505 or 502 and
 * its destination type 502 or 504. The cables it carries are type-598 objects whose Posizione
 * holds this branch's link name. getCavi turns each cable into a text label built from its type,
 * its code and the type-534 devices at both ends, and the tooltip, the Cavi count and the 3D
 * colour all use these labels. checkOrigini and checkRecapiti rebuild the endpoint drop-down
 * lists, and only the destination list is limited to the branch's floor. onAfterGraphCreate sets
 * the style, and for ceiling destinations also the height, from the destination's type and Tipo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows;

namespace selbeZa
{
    public class csiDiramazioneElettrico : csiFlowSegment
    {
        /// <summary>
        /// The allowed values for Posizione; the first entry is the one passed as the fallback in
        /// the getter.
        /// </summary>
        public static string[] _ListofPosizione = { "parete", "pavimento", "soffitto" };

        /// <summary>
        /// Makes the property grid show Posizione as a closed drop-down, because values outside the
        /// list are marked exclusive and so cannot be typed in.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(
                ITypeDescriptorContext context)
            {
                // Any other property gets null, so it has no standard values.
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                {
                    return new StandardValuesCollection(_ListofPosizione);
                }
                else return null;
            }
        }
        public csiDiramazioneElettrico(csiComponent component) : base(component) { }
        public csiDiramazioneElettrico(csiComponent component, int index) : base(component, index) { init(); }
        public csiDiramazioneElettrico(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
          
            // A stored count of 0 is raised to 1 during init, while any other value, negative ones
            // included, is left as it is.
            if (Numero == 0)
            {
                Numero = 1;
            }
        }

        public override void setDefault()
        {
            base.setDefault();

        }

        public override string objectName()
        {
            return "DiramazioneElettrico";
        }

        public override string objectListName()
        {
            return "Diramazioni impianto elettrico";
        }

        public override int csiType()
        {
            return 599;
        }

        [DisplayName("Posizione")]
        [Description("Posizione prevalente")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            get
            {
                // getCheckString receives "parete" as the fallback value for this variable.
                return getCheckString("Posizione",_ListofPosizione[0]);
            }
            set
            {
                setVar("Posizione", value);
            }
        }

        [DisplayName("Numero di corrugati")]
        [Description("Numero effettivo di corrugati presenti nella diramazione")]
        [Category("D) Calcolo")]
        public int Numero
        {
            get
            {
                return getVarI("Numero");
            }
            set
            {
                setVar("Numero", value);
            }
        }

        [DisplayName("Numero di cavi")]
        [Description("Numero di cavi presenti nella diramazione")]
        [Category("D) Calcolo")]
        public int Cavi
        {
            get
            {
                // Recounts the cables through getCavi on every read, stores the count under "Cavi"
                // and returns what setVarI gives back. The list column Cavi therefore triggers a
                // query each time it is shown.
                return setVarI("Cavi", getCavi().Length);
            }
        }
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.m)]
        public double Leq
        {
            get
            {
                return getVarD("Leq");
            }
            set
            {
                setVar("Leq", value);
            }
        }
        /// <summary>
        /// Names of the colours used by getShape3D: the first for a branch with an unassigned end,
        /// the second for a branch with no cables.
        /// </summary>
        private static string colorNoEstremi = "Rosso";
        private static string colorNoCavi = "Giallo";
       
        public override string getTooltip(csiDrawMode mode)
        {
            string sToolTip = "Diramazione " + Nome;
            sToolTip += "\r\n" + Tipologia;
            sToolTip += "\r\n" + Origine + "-->" + Recapito;
            sToolTip += "\r\nL=" + ExtConvert.ToString(getLunghezza(mode.drawmode), 0) + " Z=" + ExtConvert.ToString(getZ(mode.drawmode))+" m";
 
            // Adds one bracketed line for each cable label, so a branch with no cables shows only
            // the header lines.
            foreach(string sCavo in getCavi())
            {
                sToolTip += "\r\n["+sCavo+"]";
            }
                      
            return sToolTip;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return base.getCheck(mode);
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiDiramazioneElettrico original = (csiDiramazioneElettrico)csiObj;
        }

        public override string[] getHideProperties()
        {
            // Adds "Tipo" to the properties the base class already hides.
            var lst = new List<string>(base.getHideProperties())   
            {
               "Tipo"
            };

            return lst.ToArray();            
        }

        /// <summary>
        /// Type codes accepted as the origin; checkOrigini builds its list from the same two types.
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            return new List<int>() { 505 , 502 };
        }

        /// <summary>
        /// Type codes accepted as the destination; checkRecapiti uses the same two types, filtered
        /// by floor.
        /// </summary>
        public override List<int> getTipiRecapito()
        {
            return new List<int>() { 502, 504};
        }

        public override List<int> getTipoElementiInterni()
        {
            return new List<int>() {};
        }

        /// <summary>
        /// Returns one label for each type-598 object whose Posizione equals this branch's link
        /// name, in the form Tipologia.Codice(origin-&gt;destination). Each end is the device's
        /// Tipologia, followed by "$" and the contact when one is set, or "?" when no device
        /// matches. Example: cable Tipologia "FG" and Codice "1", origin device "I" with contact
        /// "L", and no destination device gives "FG.1(I$L-&gt;?)".
        /// </summary>
        public string[] getCavi()
        {
            List<string> cavi = new List<string>();

            // Cables are found by matching their Posizione text against this link name, so
            // renaming the branch separates it from cables that still hold the old name.
            csiObject[] cc = component.getObjects(598, "Posizione", getLinkName());

            if (!Object.Equals(cc, null) && cc.Length > 0)
            {
                foreach (csiObject ci in cc)
                {
                    string sOrDsp = "";
                    // Only type 534 is searched. A match that is not a csiDispositivoElettrico
                    // makes the cast throw, while no match at all leads to "?".
                    csiDispositivoElettrico cOrDsp = (csiDispositivoElettrico)component.getElementoByLinkName(new int[] { 534}, ci.getVarS("Origine"));
                    if(!Object.Equals(cOrDsp,null))
                    {
                        sOrDsp = cOrDsp.Tipologia;
                        if (!ci.getVarS("ContattoOrigine").Equals("")) sOrDsp += "$" + ci.getVarS("ContattoOrigine");
                    }
                    else
                    {
                        sOrDsp = "?";
                    }
                    // The arrow is always written, so a cable with neither device still gives
                    // "?->?".
                    sOrDsp += "->";
                    csiDispositivoElettrico cReDsp = (csiDispositivoElettrico)component.getElementoByLinkName(new int[] { 534 }, ci.getVarS("Recapito"));
                    if(!Object.Equals(cReDsp,null))
                    {
                        sOrDsp += cReDsp.Tipologia;
                        if (!ci.getVarS("ContattoRecapito").Equals("")) sOrDsp += "$" + ci.getVarS("ContattoRecapito");
                    }
                    else
                    {
                        sOrDsp += "?";
                    }
                    cavi.Add(ci.getVarS("Tipologia") + "." + ci.getVarS("Codice")+"("+sOrDsp+")");
                }
            }

            return cavi.ToArray();
        }

        /// <summary>
        /// Returns the link names of the type-534 devices whose Alloggiamento equals the origin's
        /// link name, and an empty array when no origin is resolved.
        /// </summary>
        public string[] getDispositiviOrigine()
        {
            List<string> dsp = new List<string>();
            
            csiObject cOr = getOrigine() as csiObject;
            if (!Object.Equals(cOr, null))
            {
                // Same device query as getDispositiviRecapito, but keyed on the origin object
                // instead of the destination.
                csiObject[] dd = component.getObjects(534, "Alloggiamento", cOr.getLinkName());

                if (!Object.Equals(dd,null) && dd.Length > 0)
                {
                    foreach(csiObject di in dd)
                    {
                        dsp.Add(di.getLinkName());
                    }
                }
            }

            return dsp.ToArray();
        }

        public string[] getDispositiviRecapito()
        {
            List<string> dsp = new List<string>();

            csiObject cOr = getRecapito() as csiObject;
            if (!Object.Equals(cOr, null))
            {
                csiObject[] dd = component.getObjects(534, "Alloggiamento", cOr.getLinkName());

                if (!Object.Equals(dd, null) && dd.Length > 0)
                {
                    foreach (csiObject di in dd)
                    {
                        dsp.Add(di.getLinkName());
                    }
                }
            }

            return dsp.ToArray();
        }
        /// <summary>
        /// Fills the origin list with "(non assegnato)" first and then every type-505 and type-502
        /// link name. Unlike checkRecapiti, it does not filter by floor.
        /// </summary>
        public override void checkOrigini()
        {
            csiPiano cPiano = (csiPiano)this.getObjPiano();
            string sNomePiano = "";
            if (!Object.Equals(cPiano, null)) sNomePiano = cPiano.Nome;
            csiObject[] cVetTmp = null;
            List<string> st = new List<string>();
            st.Add("(non assegnato)");
            // Type 505 objects are added before type 502, so the list order is the placeholder,
            // then those of type 505, then those of type 502.
            cVetTmp = component.getObjects(505);
            if (!Object.Equals(cVetTmp, null))
            {
                // Each element must be a csiProduct, otherwise the foreach cast throws
                // InvalidCastException.
                foreach (csiProduct cObjTmp in cVetTmp) { st.Add(cObjTmp.getLinkName()); };
            }
            cVetTmp = component.getObjects(502);
            if (!Object.Equals(cVetTmp, null))
            {
                foreach (csiProduct cObjTmp in cVetTmp) { st.Add(cObjTmp.getLinkName()); };
            }
 
            // Replaces the whole list, so an origin that no longer exists drops out of the
            // choices.
            _ListofOrigini = st.ToArray();
        }

        /// <summary>
        /// Builds the destination list from "(non assegnato)" plus the type-502 and type-504
        /// objects whose getNomePiano equals this branch's floor name. With no floor the name is
        /// "", so only objects reporting an empty floor name are listed.
        /// </summary>
        public override void checkRecapiti()
        {
            string sNomePiano = "";
            csiPiano cPiano = (csiPiano)this.getObjPiano();
            if (!Object.Equals(cPiano, null)) sNomePiano = cPiano.Nome;
            csiObject[] cVetTmp = null;

            List<string> st = new List<string>();
            st.Add("(non assegnato)");

            cVetTmp = component.getObjects(502);
            if (!Object.Equals(cVetTmp, null))
            {
                foreach (csiProduct  cObjTmp in cVetTmp)
                {
                    // These elements must implement ICsiElementoImpianto, otherwise the cast
                    // throws.
                    if (((ICsiElementoImpianto)(cObjTmp)).getNomePiano().Equals(sNomePiano)) st.Add(cObjTmp.getLinkName());
                }
            }

            cVetTmp = component.getObjects(504);
            if (!Object.Equals(cVetTmp, null))
            {
                foreach (csiProduct cObjTmp in cVetTmp)
                {
                    if (((ICsiElementoImpianto)(cObjTmp)).getNomePiano().Equals(sNomePiano)) st.Add(cObjTmp.getLinkName());
                }
            }

            // Like the origin list, this list is rebuilt in full each time.
            _ListofRecapiti = st.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 && ac.mode == 0)
            {
                ac.columns = "Nome;Tipologia;Cavi;Leq";
            }

            return ac;
        }

        /// <summary>
        /// Adds a "Cavi" command (number 110) that works on type-598 objects through the
        /// "Posizione" field, which matches the field getCavi queries.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null))
            {
                cmds = new Dictionary<string, csiActionCommand>();
            }

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 110;
            cmd.ot_type = 598;
            cmd.text = "Posizione";
            cmd.title = "Cavi";
            cmd.icon = 1275;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            // Dictionary.Add throws ArgumentException if the base commands already contain the key
            // "Cavi".
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        /// <summary>
        /// Runs after the branch is created graphically and styles it from its destination. A
        /// missing destination, or one of any type other than 502 or 504, leaves the branch
        /// unchanged.
        /// </summary>
        public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
        {
            csiElement cElemR = (csiElement)this.getRecapito();

            if (!Object.Equals(cElemR, null))
            {
                switch (cElemR.csiType())
                {
                    case 502:
                        {
                            // Each Tipo value is tested on its own, so a type-502 destination
                            // whose Tipo matches none of the three keeps its current Stile.
                            if(cElemR.getVarS("Tipo")=="Comando") this.Stile = "DiramazioneComandi";
                            if(cElemR.getVarS("Tipo")=="Derivazione") this.Stile = "DiramazioneDerivazioni";
                            if(cElemR.getVarS("Tipo")=="Prese") this.Stile = "DiramazionePrese";
                            break;
                        }
                    // A type-504 destination also moves the branch to Z = 2.7 and sets Posizione
                    // to "soffitto", the third allowed value.
                    case 504:
                        {
                            this.Stile = "DiramazioneLuci";
                            this.Z = 2.7;
                            this.Posizione = "soffitto";
                            break;
                        }
                }
            }
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return base.getShape2D(mode, rif);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // An unassigned end takes priority over having no cables. getCavi is queried on every
            // 3D build only when both ends are set.
            csiShape3D shape = base.getShape3D(mode, rif);
            
            csiColor cc = csiColor.byLayer;
            if (Origine.Equals("(non assegnato)") || Recapito.Equals("(non assegnato)"))
            {
                cc.setByName(colorNoEstremi);
            }
            else if (getCavi().Length == 0)
            {

                cc.setByName(colorNoCavi);
            }
            // Branches that meet neither condition keep csiColor.byLayer.
            shape.color = cc;
            
            return shape;
        }
    }
}
