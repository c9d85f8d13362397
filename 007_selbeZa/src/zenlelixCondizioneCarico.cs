/*
 * Defines a named load condition with combination coefficients psi0, psi1 and psi2 and a
 * distributed load qk, each stored in a named slot through getVarS, getVarD and setVar. Rows are
 * type 117. checkExists creates a row by name only when none exists, and getQk reads the load back
 * by name.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using selbeZa;

namespace selbeZa
{
    // ------------------------------------------------------
    //  Condizione di carico
    // ------------------------------------------------------
    public class csiCondizioneCarico : csiObject
    {
        [Position(1, 1, 1)]
        [Category("A) Generale")]
        [Description("Nome")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // The name is stored only if checkPrimaryKey accepts it. Otherwise showPrimaryKey
                // runs and the new value is dropped, so the old name stays.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        [Position(2, 2, 2)]
        [Category("A) Generale")]
        [Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Category(catCmb)]
        [Description("Coefficiente di combinazione psi0\r\nrara")]
        public double psi0
        {
            get { return getVarD("psi0"); }
            set { setVar("psi0", value); }
        }

        [Category(catCmb)]
        [Description("Coefficiente di combinazione psi1\r\nfrequente")]
        public double psi1
        {
            get { return getVarD("psi1"); }
            set { setVar("psi1", value); }
        }

        [Category(catCmb)]
        [Description("Coefficiente di combinazione psi2\r\nq.permanente, sismica")]
        public double psi2
        {
            get { return getVarD("psi2"); }
            set { setVar("psi2", value); }
        }

        [Category(catCarichi)]
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Description("Carico distribuito verticale qk")]
        public double qk
        {
            get { return getVarD("qk"); }
            set { setVar("qk", value); }
        }

        private const string catCmb = "C) Coefficienti di combinazione NTC18.Tab2.5.I";
        private const string catCarichi = "E) Carichi di esercizio NTC18.Tab3.1.II";

        public csiCondizioneCarico(csiComponent component) : base(component, 0)
        {
        }
        public csiCondizioneCarico(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiCondizioneCarico(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();

            // setDefault gives psi0, psi1 and psi2 the values 0.7, 0.5 and 0.3; qk is not assigned
            // here.
            psi0 = 0.7;
            psi1 = 0.5;
            psi2 = 0.3;
        }

        public override string objectName()
        {
            return "CondizioneCarico";
        }

        public override string objectListName()
        {
            return "CondizioniCarico";
        }

        public override int csiType()
        {
            // The literal 117 is also used in checkExists and getQk, so those lookups depend on
            // this value.
            return 117;
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        public static void checkExists(csiComponent component, string Nome, string Descrizione, 
                                    double psi0, double psi1, double psi2, double qk)
        {
            // When a condition with this name already exists, none of the arguments are written,
            // so its stored psi and qk values stay.
            csiCondizioneCarico obj = (csiCondizioneCarico)component.getObject(117, "Nome", Nome);
            if (Object.Equals(obj, null))
            {
                obj = new csiCondizioneCarico(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Nome = Nome;
                obj.Descrizione = Descrizione;
                obj.psi0 = psi0;
                obj.psi1 = psi1;
                obj.psi2 = psi2;
                obj.qk = qk;
                component.addNewObject(obj);
            }
        }

        /// <summary>
        /// getQk returns 0.0 when no type-117 row has this name, which cannot be told apart from a
        /// condition whose stored qk is 0.0.
        /// </summary>
        public static double getQk(csiComponent component, string Nome)
        {
            double qk = 0.0;
            csiCondizioneCarico obj = (csiCondizioneCarico)component.getObject(117, "Nome", Nome);
            if (obj != null)
            {
                qk = obj.qk;
            }
            return qk;
        }
    }
}
