/*
 * Defines an elementary load with a description, a value, a disabled flag and a link; the value
 * can be computed from a thickness and a unit weight that the user types in. The static calc sums
 * the values of enabled records, either all of them or those with a given link, and add creates
 * and registers one in a single call. getCommands adds the list command "Crea analisi dei
 * carichi", and ExecuteAction handles it by splitting the static LinkDefault to find a
 * csiCampoSolaio and calling its createAnalisiCarichi.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace selbeZa
{
    public class csiCaricoElementare : csiObject
    {
        /// <summary>
        /// Static, so shared by every instance: init and setDefault copy it into Link, and
        /// ExecuteAction splits it on '|' and acts only when there are exactly two parts.
        /// </summary>
        public static string LinkDefault="G2";

        public csiCaricoElementare(csiComponent component) : base(component) { }

        public csiCaricoElementare(csiComponent component, int index) : base(component, index) { init(); }

        public csiCaricoElementare(csiComponent component, int index, bool bInit) : base(component, index)
        { if (bInit) init(); }

        public override void init()
        {
            base.init();
            Link = LinkDefault;
        }

        public override void setDefault()
        {
            base.setDefault();
            Link = LinkDefault;
        }

        public override string objectName()
        {
            return "CaricoElementare";
        }

        public override string objectListName()
        {
            return "CarichiElementari";
        }

        public override int csiType()
        {
            return (int)AllType.RefCaricoElementare;
        }

        public override int getIcon(int mode)
        {
            return 147;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // No validation: every record is accepted.
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCaricoElementare obj = (csiCaricoElementare)csiObj;
            Descrizione = obj.Descrizione;
            Disabilitato = obj.Disabilitato;
            Valore = obj.Valore;
            Link = obj.Link;
        }

        //funzione che calcola il carico totale solo per il layout corrente
        public static double calc(csiComponent component, string Link)
        {
            // Disabled records are skipped first; an empty Link then sums every remaining record,
            // otherwise only those whose Link matches, and no records gives 0. Example: 2 (G2), 3
            // (G2, disabled) and 1.5 (G1) give 2 for "G2" and 3.5 for "".
            double total = 0;
            csiObject[] objs = component.getObjects((int)AllType.RefCaricoElementare);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    if (obj.getVarB("Disabilitato")) continue;
                    if (Link.Equals("") || Link.Equals(obj.Link))
                    { total += obj.getVarD("Valore"); }
                }
            }
            return total;
        }

        //aggiunge un carico elementare da utilizzare in appositi layout o per il rappresentativo
        public static csiCaricoElementare add(csiComponent component, string descrizione, double valore, string link)
        {
            csiCaricoElementare obj = new csiCaricoElementare(component);
            obj.createDataRow();
            // setDefault runs before the arguments, so the link argument replaces LinkDefault.
            obj.setDefault();
            obj.Link = link;
            obj.Descrizione = descrizione;
            obj.Valore = valore;
            component.addNewObject(obj);
            return obj;
        }

        public override double calc(object sender, string varname, double value)
        {
            // Asks for the thickness in cm (default 10) and the unit weight in kN/m³ (default 0),
            // then returns cm/100 × weight, a load per m². Example: 20 and 25 give 0.2 × 25 = 5.
            // An empty answer to either prompt cancels and keeps the current value.
            if (varname.Equals("Valore"))
            {
                string spes = "10";
                string peso = "0";
                spes = csiActionCommand.getInputNumber(component, this, "Spessore del carico [cm]", "", spes, 300);
                if (spes.Equals("")) return value;
                peso = csiActionCommand.getInputNumber(component, this, "Peso del carico [kN/mc]", "", peso, 300);
                if (peso.Equals("")) return value;
                double peso1 = ExtConvert.ToDouble(peso);
                return ExtConvert.ToDouble(spes) / 100 * peso1;
            }
            return value;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action is matched by the title key of the command built in getCommands, so the
            // two strings must stay the same.
            if (component.getCommandKey(getCommands(), action).Equals("Crea analisi dei carichi"))
            {
                // When LinkDefault is empty or does not split into exactly two parts, nothing is
                // created, but the action is still reported as handled.
                if (!LinkDefault.Equals(""))
                {
                    string[] values = LinkDefault.Split('|');
                    if ((values != null) && (values.Length == 2))
                    {
                        // The cast throws InvalidCastException if the linked object is not a
                        // csiCampoSolaio.
                        csiCampoSolaio prp = (csiCampoSolaio)csiObjectLink.getCsiObject(component, values[0]);
                        if (prp != null)
                        { prp.createAnalisiCarichi(values[1]); }
                    }
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // funzione che permette di inserire dei comandi racchiusi in un pulsante a livello di scheda
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            // Starts a new dictionary when the base returns none; numbering the command as count
            // plus one puts it after the base commands, and its title doubles as its key.
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = null;
            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = cmds.Count + 1;
            c.bDataListView = true;
            c.icon = 203;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Crea analisi dei carichi";
            c.bListAction = true;
            c.bNoObjAction = true;
            cmds.Add(c.title, c);
            return cmds;
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Description("Valore [kN;kN/mq;kNm]")]
        [Category("A) Generale")]
        public double Valore
        {
            get { return getVarD("Valore"); }
            set { setVar("Valore", value); }
        }

        [Description("Disabilitato")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            // Read straight through getVarB, unlike zenlelixCarico, which first treats empty and
            // "0" as false; the static calc reads this same field.
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }
    }
}
