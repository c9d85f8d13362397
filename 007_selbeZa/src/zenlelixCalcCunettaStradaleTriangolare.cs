/*
 * Models a road gutter section, either single-slope or double-slope, and computes its velocity and
 * flow at a given water depth and longitudinal slope. recalc builds a sezCunettaT or sezCunettaT2
 * from the section inputs and the GS roughness Ks, keeps it in sez, and stores V and Q in litres
 * per second. The Tipo property drives both the choice of section class and, through
 * getHideProperties, whether b1 and h1 are shown. New objects copy the last object of the type and
 * then fill any zero fields with defaults.
 */
using DefNetCalcLibrary_new;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class zenlelixCalcCunettaStradaleTriangolare : zenlelixCalcObject
    {
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catProgetto = "C) Progetto";
        public const string catRisultati = "D) Risultati";

        /// <summary>
        /// Entry 0, "semplice", is both the default Tipo and the value that recalc and
        /// getHideProperties treat as the single-slope case. Both places must stay in step with
        /// this text.
        /// </summary>
        public static string[] _ListofTipo = { "semplice", "a doppia pendenza" };
        /// <summary>
        /// Replaced on every recalc that has a nonzero Pendenza. It keeps the last section built,
        /// and stays null until then.
        /// </summary>
        public sezIdr sez;

        // costruttori
        public zenlelixCalcCunettaStradaleTriangolare(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCalcCunettaStradaleTriangolare(zenlelixComponent component, int index) : base(component, index) {  }
        public zenlelixCalcCunettaStradaleTriangolare(zenlelixComponent component, int index, bool bInit) : base(component, index) {  }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));   // copia tutti i valori dell'ultimo oggetto di questo tipo

            Nome = component.getNextName(zenlelixType(), "");

            if (Tipo.Equals("")) setVar("Tipo", _ListofTipo[0]);
            if (B == 0) setVar("B", 0.30);
            if (H == 0) setVar("H", 0.50);
            if (Ks == 0) setVar("Ks", 70);
            if (Pendenza == 0) setVar("Pendenza", 1);
            // h is derived after H has its fallback, so a fresh object gets H = 0.5 and h = 0.8 *
            // 0.5 = 0.4. A copied nonzero h is kept.
            if (h == 0) setVar("h", 0.8 * H);
        }

        // info
        public override string objectName() { return "CalcCunettaStradaleTriangolare"; }
        public override int zenlelixType() { return 3258; }
        public override int getIcon(int mode) { return 1224; }

        // check dei dati
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // Insert rejects a duplicate name before an empty one. Other modes are not checked.
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
                zenlelixCheck.getTrue();
            }
            return zenlelixCheck.getTrue();
        }

        // visualizza/nasconde proprietà
        public override string[] getHideProperties()
        {
            // b1 and h1 only matter for the double-slope section, so they are hidden for
            // "semplice". Otherwise the list is empty and every property shows.
            List<string> lista = new List<string>();
            if (Tipo.Equals("semplice"))
                lista.AddRange(new string[] { "b1","h1" });

            return lista.ToArray();
        }

        // esegue azioni
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);
            // aggiungi il nuovo comando specifico
            if (action == 99)
            {
                return recalc(param3);
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);  // chiama la funzione base dell'oggetto genitore
        }

        // modo con cui inserire le proprietà richiamate nel comando
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Command 1 in mode 0 lists Nome, B, H and Q. Other commands pass through untouched.
            if (ac.cmd == 1)
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;B;H;Q";
                }
            return ac;
        }

        public override bool recalc(string name)
        {
            // When the change came from Tipo, zero b1 and h1 are seeded at half of B and H. For
            // example, B = 0.30 and H = 0.5 give b1 = 0.15 and h1 = 0.25.
            if (name.Equals("Tipo"))
            {
                if (b1 == 0) setVar("b1", B * 0.5);
                if (h1 == 0) setVar("h1", H * 0.5);
            }
            // With a zero slope nothing is computed, and V and Q keep their previous values.
            if (Pendenza != 0)
            {
                if (Tipo.Equals(_ListofTipo[0]))
                    sez = new sezCunettaT("Sez",B,H,sezIdr.TipoFormulaPL.GS,Ks);
                else sez = new sezCunettaT2("Sez", B, H, b1, h1, sezIdr.TipoFormulaPL.GS, Ks);

                // Pendenza is in percent, so 1 becomes 0.01. Q is multiplied by 1000, consistent
                // with the litri_sec unit declared on the Q property.
                double V=sez.getVu(h,Pendenza/100.0);
                double Q=sez.getQu(h,Pendenza/100.0)*1000.0;

                setVar("V", V);
                setVar("Q", Q);
            }

            return true;
        }
        #region proprietà pubbliche
        [DisplayName("Tipo"), Description("Tipo di cunetta"), Category(catSezione), Refresh(true)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza"), Description("Larghezza massima in superficie"), Category(catSezione)]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza"), Description("Altezza"), Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza primo tratto"), Description("Larghezza del primo tratto fino al cambio pendenza"), Category(catSezione)]
        public double b1
        {
            get { return getVarD("b1"); }
            set { setVar("b1", value); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Altezza intermedia"), Description("Altezza d'acqua in corrispondenza del cambio pendenza"), Category(catSezione)]
        public double h1
        {
            get { return getVarD("h1"); }
            set { setVar("h1", value); }
        }
        [Description("Coefficiente di scabrezza GS"), Category(catSezione)]
        public double Ks
        {
            get { return getVarD("Ks"); }
            set
            {
                // Any non-empty message from checkScabrezza is shown and the value is dropped, so
                // Ks keeps its old value.
                string check = DefNet.checkScabrezza("GS", value);
                if (!check.Equals("")) { zenlelixActionCommand.ShowMessage(component, this, check); return; }
                setVar("Ks", value);
            }
        }
        [Description("Pendenza della cunetta [%]"), Category(catProgetto)]
        [Range("[0.01;100]")]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            // The value is stored only when checkRange accepts it. Otherwise showRange is called
            // and the previous Pendenza stays.
            set { if (checkRange("Pendenza", value)) setVar("Pendenza", value); else showRange("Pendenza"); }
        }
        [SdM(uSdM.m, uSdM.yd)]
        [DisplayName("Tirante idrico"), Description("Tirante idrico"), Category(catProgetto)]
        public double h
        {
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }
        /// <summary>
        /// V and Q are read-only results, written only by recalc.
        /// </summary>
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità"), Description("Velocità"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V { get { return getVarD("V"); } }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata"), Description("Portata"), Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }
        #endregion proprietà pubbliche

        /// <summary>
        /// Restricts Tipo to the two entries of _ListofTipo and returns null for any other
        /// property.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                return null;
            }
        }
    }
}
