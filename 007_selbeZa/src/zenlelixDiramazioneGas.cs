/*
 * Models a branch pipe of the gas system as a flow segment. Its origin can be a pit, riser or
 * fitting; its destination can be a meter, user, fitting or riser. checkOrigini and checkRecapiti
 * rebuild the choice lists from the link names of those object types, each list headed by "(non
 * assegnato)". Hydraulics go through getImpiantoProperty: "Qv" is pulled from the Recapito element
 * and stored locally, and "DH" combines a friction gradient from libf_QBianche.calcJ with length
 * and Leq. calc derives Leq from the fitting counts using ImpGasNet.getDHLoc_CH4 values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDiramazioneGas : csiFlowSegment
    {
        const string catRaccordi = "C.2) Raccordi";
        
        public csiDiramazioneGas(csiComponent component) : base(component){
        }
        public csiDiramazioneGas(csiComponent component, int index): base(component, index)
        {
            init();
        }
        public csiDiramazioneGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        
        public override void init()
        {
            base.init();
            // The Tipo choice list holds only the placeholder entry.
            _ListofTipo = new string[] { "(non assegnato)" };
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "DiramazioneGas";
        }
        public override string objectListName()
        {
            return "Diramazioni impianto gas";
        }

        public override int csiType()
        {
            return (int)csiType_v4.Gas_Diramazione;
        }
        
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[]{"Verifica","Tipo"});
            return (props.ToArray());
        }
        
        public override string getTooltip(csiDrawMode mode)
        {
            return "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" +  Recapito + "\r\nL=" + lunghezza_calc.ToString("0.##") + " m\r\nQo=" + Qv.ToString("0.##") + " mc/h DH=" + DH.ToString("0.##") + " mbar";
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiDiramazioneGas obj = (csiDiramazioneGas)csiObj;
        }

        /// <summary>
        /// The order of these type codes matches the order in which checkOrigini collects link
        /// names.
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            return new List<int>() { (int)csiType_v4.Gas_Pozzetto, (int)csiType_v4.Gas_Montante, (int)csiType_v4.Gas_Raccordo };
        }

        /// <summary>
        /// The order of these type codes matches the order in which checkRecapiti collects link
        /// names.
        /// </summary>
        public override List<int> getTipiRecapito()
        {
            return new List<int>() { (int)csiType_v4.Gas_Contatore, (int)csiType_v4.Gas_UtenzaGas, (int)csiType_v4.Gas_Raccordo, (int)csiType_v4.Gas_Montante };
        }

        /// <summary>
        /// The list is built as placeholder, then pits, then risers, then fittings. A type with no
        /// objects (null array) is skipped, so the list always has at least one entry.
        /// </summary>
        public override void checkOrigini()
        {
            csiObject[] List = null;
            List<string> items = new List<string>();
            items.Add("(non assegnato)");
            List = component.getObjects((int)csiType_v4.Gas_Pozzetto);
            if (!Object.Equals(List, null))
            {
                // Each object is cast to csiElement to reach getLinkName; the strings stored here
                // are what Origine is compared against.
                foreach (csiElement csiObj in List)
                    items.Add(csiObj.getLinkName());
            }
            List = component.getObjects((int)csiType_v4.Gas_Montante);
            if (!Object.Equals(List, null))
            {
                foreach (csiElement csiObj in List)
                    items.Add(csiObj.getLinkName());
            }
            List = component.getObjects((int)csiType_v4.Gas_Raccordo);
            if (!Object.Equals(List, null))
            {
                foreach (csiElement csiObj in List)
                    items.Add(csiObj.getLinkName());
            }
            _ListofOrigini = items.ToArray();
        }
        /// <summary>
        /// Builds the destination list in the order placeholder, meters, users, fittings, risers,
        /// skipping any type that returns a null array.
        /// </summary>
        public override void checkRecapiti()
         {
            csiObject[] List = null;
            List<string> items = new List<string>();
            items.Add("(non assegnato)");
            List = component.getObjects((int)csiType_v4.Gas_Contatore);
            if (!Object.Equals(List, null))
            {
                foreach (csiElement csiObj in List)
                    items.Add(csiObj.getLinkName());
            }
            List = component.getObjects((int)csiType_v4.Gas_UtenzaGas);
            if (!Object.Equals(List, null))
            {
                foreach (csiElement csiObj in List)
                    items.Add(csiObj.getLinkName());
            }
            List = component.getObjects((int)csiType_v4.Gas_Raccordo);
            if (!Object.Equals(List, null))
            {
                foreach (csiElement csiObj in List)
                    items.Add(csiObj.getLinkName());
            }
            List = component.getObjects((int)csiType_v4.Gas_Montante);
            if (!Object.Equals(List, null))
            {
                foreach (csiElement csiObj in List)
                    items.Add(csiObj.getLinkName());
            }
            _ListofRecapiti = items.ToArray();
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // In mode 0 the grid shows name, type, length, both head losses and flow.
            if (ac.cmd == (int)cmdToControler.request_grid && ac.mode == 0)
                ac.columns = "Nome;Tipologia;Lunghezza;DH_m;DH;Qv";
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "DiramazioneGas");
	            // The Tipologia default "D-AZ15" is written on this instance, not on
	            // req.ac.csiObj, and only when Tipologia is empty or "0".
	            if (Tipologia.Equals("") || Tipologia.Equals("0"))
		            setVar("Tipologia", "D-AZ15");
            }
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double result = 0;
            if (Name.Equals("Qv"))
            {
                // Qv is requested from the destination with the same name, dir and end, then
                // stored in this branch's Qv before being returned. Without a destination the
                // method returns 0 and leaves Qv unchanged.
                ICsiElementoImpianto csiObj = getRecapito();
                if ( !Object.Equals(csiObj, null))
                {
                    Qv = csiObj.getImpiantoProperty(Name, dir, end);
                    return Qv;
                }
            }
	        else if (Name.Equals("DH"))
	        {
	            // A zero Kcw from the type parameters is replaced by 1 before it is scaled.
	            double kcw = getTipologia().getParameter("Kcw");
	            if (kcw == 0)
		            kcw = 1;
		        // Diameter, Kcw and Qv are each divided by 1000 before calcJ. The gradient is
		        // multiplied by getLunghezza(0)/100 and then Leq is added; for example, a gradient
		        // of 2 over length 50 with Leq 0.5 gives 2*50/100 + 0.5 = 1.5. The result is
		        // returned but not stored in DH.
		        return libf_QBianche.calcJ(diametro / 1000, kcw / 1000, Qv / 1000) * getLunghezza(0)/100 + Leq;
            }
            return result;
        }
        public override csiObject getImpianto()
        {
            return component.getObject((int)csiType_v4.Impianto_Gas, 1);
	    }
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica v = new csiVerificaIdraulica();
            setVar("Verifica", v.status);
            return v;            
        }
        /// <summary>
        /// Only "Leq" is computed; any other variable name gets its incoming value back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Leq"))
            {
                // Each fitting count is multiplied by the loss for the internal diameter truncated
                // to int and summed; for example, 2 curves at 0.3 plus 1 tee at 0.5 gives 1.1.
                return curve90 * (double)ImpGasNet.getDHLoc_CH4((int)diametro_interno, "90") +
                        raccT * (double)ImpGasNet.getDHLoc_CH4((int)diametro_interno, "a T") +
                        raccCroce * (double)ImpGasNet.getDHLoc_CH4((int)diametro_interno, "croce") +
                        raccGomito * (double)ImpGasNet.getDHLoc_CH4((int)diametro_interno, "gomito") +
                        rubinetti * (double)ImpGasNet.getDHLoc_CH4((int)diametro_interno, "rubinetto");
            }
            return value;
        }

        [DisplayName("Curve 90°")]
        [Description("Numero di curve a 90°")]
        [Category(catRaccordi)]
        public int curve90 { get { return getVarI("curve90"); } set { setVar("curve90", value); } }
        
        [DisplayName("Raccordi a T")]
        [Description("Numero di raccordi a T")]
        [Category(catRaccordi)]
        public int raccT { get { return getVarI("raccT"); } set { setVar("raccT", value); } }
        
        [DisplayName("Raccordi a croce")]
        [Description("Numero di raccordi a croce")]
        [Category(catRaccordi)]
        public int raccCroce { get { return getVarI("raccCroce"); } set { setVar("raccCroce", value); } }
        
        [DisplayName("Raccordi a gomito")]
        [Description("Numero di raccordi a gomito")]
        [Category(catRaccordi)]
        public int raccGomito { get { return getVarI("raccGomito"); } set { setVar("raccGomito", value); } }
        
        [DisplayName("Rubinetti")]
        [Description("Numero di rubinetti")]
        [Category(catRaccordi)]
        public int rubinetti { get { return getVarI("rubinetti"); } set { setVar("rubinetti", value); } }

        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [Description("Portata volumica")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qv { get { return getVarD("Qv"); } set { setVar("Qv", value); } }
        
        [SdMAttribute(uSdM.m, uSdM.m)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Lunghezza equivalente")]
        [Description("Lunghezza equivalente dei pezzi speciali")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Leq { get { return getVarD("Leq"); } set { setVar("Leq", value); } }

        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [Decimal(4)]
        [DisplayName("Perdita totale a metro")]
        [Description("Perdita di carico totale a metro")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH_m { get { return getVarD("DH_m"); } }

        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [Decimal(4)]
        [DisplayName("Perdita totale")]
        [Description("Perdita di carico totale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH { get { return getVarD("DH"); } }
    }
}
