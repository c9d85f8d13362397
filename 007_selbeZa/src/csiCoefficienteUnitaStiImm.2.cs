/*
 * Defines three kinds of records kept in a csiComponent: coefficients for a whole unit (type
 * 3051), coefficients for single rooms (type 3052), and yearly cash flows (type 3055). The static
 * checkCoeff methods seed default coefficient tables. Each seeded entry is looked up by
 * Descrizione and Tipo and created only when it is absent, so repeated calls add nothing and leave
 * existing values as they are. getCoeffValue turns a unit's property text into a number through
 * the 3051 table, and fillUnità uses it to copy a unit's surfaces, price and coefficients into a
 * StiImm.Immobile. Each coefficient class limits Tipo to its own fixed list, both in the property
 * grid and in the setter.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// One coefficient row for a whole unit. The pair Tipo plus Descrizione identifies the row, and
    /// Valore is the multiplier that row stands for.
    /// </summary>
    public class csiCoefficienteUnitaStiImm : csiObject
    {
		/// <summary>
		/// Every constructor forwards the component and a row index to the base class; this one
		/// uses index 0.
		/// </summary>
		public csiCoefficienteUnitaStiImm(csiComponent component):base( component, 0)
		{
		}


		public csiCoefficienteUnitaStiImm(csiComponent component, int index) : base( component, index)
		{
		}

		public csiCoefficienteUnitaStiImm(csiComponent component, int index, bool bInit) : base( component, index)
		{
		}

		//*********
		// Static Members
		//*********
        public static void checkCoeff(csiComponent component)
        {
            // Only the Estensione entries carry a criterio. It is written in the same bracket
            // notation as the Range attribute on Valore, so "]70;120]" leaves 70 out and takes 120
            // in.
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "normale [70-120mq]", "Estensione", 1, "]70;120]");
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "piccolo [<70 mq]", "Estensione", 1.1, "[0;70]");
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "grande [>120 mq]", "Estensione", 0.9, "]120;300]");

            // "normale" is seeded under Stato, Finiture and PosizionePiano-like groups without
            // clashing, because the lookup in checkCoefficienteUnità matches on Descrizione and
            // Tipo together.
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "ottimo", "Stato", 1.1);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "normale", "Stato", 1);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "mediocre", "Stato", 0.85);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "degradato", "Stato", 0.75);

            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "ottima", "Finiture", 1.03);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "normale", "Finiture", 1);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "economica", "Finiture", 0.97);

            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "piano interrato", "PosizionePiano", 0.95);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "piano terra", "PosizionePiano", 0.98);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "piano basso", "PosizionePiano", 1);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "piano intermedio", "PosizionePiano", 1);
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "piano alto", "PosizionePiano", 1.05);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "piano attico", "PosizionePiano", 1.1);

			// Every value here must lie inside the Valore range ]0;2], or the setter will not
			// store it. 0.30 for "autorimesse comuni" is inside that range.
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "abitazioni residenziali", "Destinazione", 1); 
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "autorimesse comuni", "Destinazione", 0.30); 
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "magazzini", "Destinazione", 0.8); 
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "negozi", "Destinazione", 1.5); 
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "laboratori", "Destinazione", 0.9); 
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "uffici", "Destinazione", 1.2); 
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "autorimessa", "Destinazione", 0.6); 
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "giardino", "Destinazione", 0.6); 
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "spazio comune", "Destinazione", 0.6);

			// Orientamento "E" and ClasseEnergetica "E" are separate rows, because their Tipo
			// differs.
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "N", "Orientamento", 0.95);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "NW", "Orientamento", 0.96);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "NE", "Orientamento", 0.96);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "S", "Orientamento", 1.00);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "SW", "Orientamento", 0.99);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "SE", "Orientamento", 0.99);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "E", "Orientamento", 0.99);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "W", "Orientamento", 0.99);

			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "Normale", "Luminosità", 1.00);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "Molto luminoso", "Luminosità", 1.10);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "Poco luminoso", "Luminosità", 0.95);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "Luminosità insufficiente", "Luminosità", 0.85);

			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "molto panoramica", "Prospetto", 1.20);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "panoramica", "Prospetto", 1.10);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "su strade normali", "Prospetto", 1.00);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "su strade strette", "Prospetto", 0.99);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "senza vedute o luci", "Prospetto", 0.75);

			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "inferiore a 200 cm", "Altezza", 0.70);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "da 200 a 270 cm", "Altezza", 0.80);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "da 270 a 300 cm", "Altezza", 1.00);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "oltre 300 cm", "Altezza", 1.05);

			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "A", "ClasseEnergetica", 1.05);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "B", "ClasseEnergetica", 1.02);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "C", "ClasseEnergetica", 1.00);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "D", "ClasseEnergetica", 0.98);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "E", "ClasseEnergetica", 0.95);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "F", "ClasseEnergetica", 0.93);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "G", "ClasseEnergetica", 0.90);

			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "sufficiente", "Servizi", 1.00);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "insufficiente", "Servizi", 0.50);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "discreta", "Servizi", 1.50);
			// 2.00 sits exactly on the closed upper end of ]0;2], so it is accepted.
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "ottima", "Servizi", 2.00);

			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "sufficiente", "Manutenzione", 1.00);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "insufficiente", "Manutenzione", 0.80);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "efficiente", "Manutenzione", 1.20);

			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "recenti", "Impianti", 1.00);
			csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, "obsoleti", "Impianti", 0.80);

		}

		/// <summary>
		/// The name under which records of this class are known to the component.
		/// </summary>
		public override string objectName()
		{
			return "CoefficienteUnitaStiImm";
		}

		/// <summary>
		/// The static lookups below pass the literal 3051, so they only find these records while
		/// this value stays 3051.
		/// </summary>
		public override int csiType()
		{
			return 3051;
		}

		/// <summary>
		/// On insert, the record is refused when another record already has the same Tipo and
		/// Descrizione. In every mode, an empty Descrizione is refused. Otherwise the check passes.
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert
				&& component.getDataCount(csiType(), "Tipo", Tipo, "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già utilizzata");
			else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			else return csiCheck.getTrue();
		}


		/// <summary>
		/// Records of this type may always be loaded from external data, whatever the mode.
		/// </summary>
		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		/// <summary>
		/// The icon id is fixed, whatever the mode.
		/// </summary>
		public override int getIcon(int mode)
		{
            return 1038;
		}

        /// <summary>
        /// Reverse lookup from a number to its label. Valore is compared as text through
        /// value.ToString(), so how the double is formatted decides whether it matches. When
        /// several rows share a value, the first candidate wins: for Tipo "PosizionePiano" and 1,
        /// either "piano basso" or "piano intermedio" could come back. When no row matches, the
        /// result is "(non assegnato)".
        /// </summary>
        public static string getCoeffLabel(csiComponent component, string tipo, double value)
        {            
            csiObject[] cand = component.getObjects(3051, "Tipo", tipo, "Valore", value.ToString(), false);
            if (cand != null && cand.Length>0)
                return cand[0].getVarS("Descrizione");
            else
                return "(non assegnato)";                
        }

        /// <summary>
        /// Shorthand for seeding an entry with an empty criterio.
        /// </summary>
        public static void checkCoefficienteUnità(csiComponent component, string Descrizione, string Tipo, double value)
        {
            csiCoefficienteUnitaStiImm.checkCoefficienteUnità(component, Descrizione, Tipo, value, "");
        }
        /// <summary>
        /// Creates the record only when no row with this Descrizione and Tipo exists. An existing
        /// row keeps its edited Valore and Criterio, so calling checkCoeff again never duplicates
        /// or resets anything. Tipo and Valore go through their checking setters. A Tipo outside
        /// the list is ignored, and a value outside ]0;2] is reported through showRange instead of
        /// being stored.
        /// </summary>
        public static void checkCoefficienteUnità(csiComponent component, string Descrizione, string Tipo, double value, string criterio)
        {
            csiCoefficienteUnitaStiImm record = (csiCoefficienteUnitaStiImm)component.getObject(3051, "Descrizione", Descrizione, "Tipo", Tipo);
            if (object.Equals(record, null))
            {
                // The data row is created and given defaults before any field is assigned. Only
                // then is the object handed to the component with addNewObject.
                record = new csiCoefficienteUnitaStiImm(component);
                record.createDataRow();
                record.setDefault();
                record.Descrizione = Descrizione;
                record.Tipo = Tipo;
                record.Valore = value;
                record.Criterio = criterio;
                component.addNewObject(record);
            }
        }

        /// <summary>
        /// Reads the unit's property named after Tipo and finds the coefficient with that same Tipo
        /// and description. For example, Stato "mediocre" gives 0.85. When the property is empty or
        /// no row matches, it returns 0. That value lies outside the Valore range ]0;2], so 0 can
        /// only mean "no coefficient".
        /// </summary>
        public static double getCoeffValue(csiComponent component, string Tipo, csiUnitaImmobiliare u)
        {
            string descrizione = u.getPropertyValue(Tipo);
            if (!descrizione.Equals(""))
            {
                csiObject cand = component.getObject(3051, "Tipo", Tipo, "Descrizione", descrizione);
                if (!object.Equals(cand, null))
                    return cand.getVarD("Valore");
            }
            return 0;
        }

        /// <summary>
        /// Fills imm from unit u: its name and date, its five surface kinds, the ornament and
        /// service coefficients, and the price. It then adds the unit coefficients to imm._klist.
        /// </summary>
        public static void fillUnità(csiComponent component, csiUnitaImmobiliare u, StiImm.Immobile imm)
        {
            imm.nome = u.Nome;
            imm.data = u.DataR;
            imm.supComm = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.commerciale);
            imm.supPrinc = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.principale);
            imm.supSec = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.secondaria);
            imm.supOrn = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.ornamento);
            imm.supServ = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.servizio);
            imm.alfaOrn = u.CoeffOrnamento;
            imm.alfaServ = u.CoeffServizio;
            imm.prezzo = u.Prezzo;

            // Every key takes the prefix "UI." and the name of the Tipo it was read from. Each
            // value comes from getCoeffValue, so a coefficient that is missing lands as 0.
            imm._klist.Add("UI.AltezzaInterna", getCoeffValue(component, "AltezzaInterna", u));
            imm._klist.Add("UI.Orientamento", getCoeffValue(component, "Orientamento", u));
            imm._klist.Add("UI.Prospetto", getCoeffValue(component, "Prospetto", u));
            imm._klist.Add("UI.Luminosità", getCoeffValue(component, "Luminosità", u));
            imm._klist.Add("UI.Estensione", getCoeffValue(component, "Estensione", u));
            imm._klist.Add("UI.PosizionePiano", getCoeffValue(component, "PosizionePiano", u));
            imm._klist.Add("UI.Finiture", getCoeffValue(component, "Finiture", u));
            imm._klist.Add("UI.Stato", getCoeffValue(component, "Stato", u));
            imm._klist.Add("UI.ClasseEnergetica", getCoeffValue(component, "ClasseEnergetica", u));
            
            // Yes/no features go in as 1d or 0d, so every entry in _klist is a double.
            if (u.RiscAuto)
                imm._klist.Add("UI.RiscaldamentoAutonomo", 1d);
            else
                imm._klist.Add("UI.RiscaldamentoAutonomo", 0d);
            
            if (u.isAscensore())
                imm._klist.Add("UI.Ascensore", 1d);
            else
                imm._klist.Add("UI.Ascensore", 0d);
        }

        #region ADDITIONAL PROPERTIES

        /// <summary>
        /// Gives the Tipo property a drop-down in a property grid. Because the standard values are
        /// exclusive, only the listed strings can be picked there.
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

			/// <summary>
			/// The list is offered only for the Tipo property of this class. Any other property
			/// gets null.
			/// </summary>
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.ComponentType.Name == "csiCoefficienteUnitaStiImm"
					&& context.PropertyDescriptor.Name == "Tipo")
					return new StandardValuesCollection(_ListofTipoCoefficiente);
				else
					return null;
			}
		}

		/// <summary>
		/// The allowed Tipo values. The first one, "Stato", is what the getter returns when the
		/// stored value is not in the list.
		/// </summary>
		internal static string[] _ListofTipoCoefficiente = 
        {
            "Stato",
            "Finiture",
            "Piano",
            "PosizionePiano",
            "Destinazione",
            "Estensione",
            "Luminosità",
            "Prospetto",
            "Orientamento",
            "Altezza",
            "ClasseEnergetica",
            "Servizi",
            "Manutenzione",
            "Impianti"
        };

		[Description("Tipo di coefficiente"), Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter)), RefKey(1, "Stato;Finiture;Piano;Destinazione;Estensione;Luminosità;Prospetto;Orientamento;Altezza;ClasseEnergetica")]
		public string Tipo
		{
			// A value not found in the list is ignored, and the stored Tipo stays as it was. The
			// loop runs from 1 to Length and reads element i-1.
			set  
			{
				for(int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
					if (_ListofTipoCoefficiente[i-1] == value)
						setVar("Tipo", _ListofTipoCoefficiente[i-1]);
			}
			// A stored value missing from the list, such as the empty value of a fresh row, reads
			// back as the first entry, "Stato".
			get 
			{
                string defval = getVarS("Tipo");
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == defval)
                        return defval;
                return _ListofTipoCoefficiente[0];
			}
		}

		[Description("Descrizione"), Category("A) Generale")]		
		public string Descrizione
		{
			// Stored without any check. getCheck is what rejects an empty description or a
			// duplicate.
			set {setVar("Descrizione", value);}
			get {return getVarS("Descrizione");}
		}

		/// <summary>
		/// The range leaves 0 out and takes 2 in. A value outside it calls showRange, and the
		/// stored value stays unchanged.
		/// </summary>
		[Description("Valore"), Category("A) Generale")]
		[Range("]0;2]")]
		public double Valore
		{
			set  
			{
				if (checkRange("Valore", value)) setVar("Valore", value); else showRange("Valore");
			}
			get {return getVarD("Valore");}
		}

		[Description("Criterio per la selezione automatica"), Category("A) Generale")]
		public string Criterio
		{
			set {setVar("Criterio", value);}
			// Read through getCheckString with "" as its default.
			get {return getCheckString("Criterio", "");}
		}
        #endregion
    }

    /// <summary>
    /// One coefficient row for a single room, of type 3052. It follows the same seeding and
    /// property pattern as the unit coefficients. All seeded entries use Tipo "Utilizzazione".
    /// </summary>
    public class csiCoefficienteVanoStiImm : csiObject
    {
        public csiCoefficienteVanoStiImm(csiComponent component) : base(component, 0)
        {
        }


        public csiCoefficienteVanoStiImm(csiComponent component, int index) : base(component, index)
        {
        }

        public csiCoefficienteVanoStiImm(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        //*********
        // Static Members
        //*********

        public static void checkCoeff(csiComponent component)
        {
            // Seeded only when absent, keyed by Descrizione and Tipo. Rooms used in full get 1,
            // and balconies, cellars, garages and porches get fractions.
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Camera", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Cucina", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Soggiorno", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Bagno", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "WC", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Pranzo", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Balcone", "Utilizzazione", 0.25);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Loggia", "Utilizzazione", 0.25);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Cantina", "Utilizzazione", 0.5);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Corridoio", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Ripostiglio", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Disimpegno", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "VanoScala", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Autorimessa", "Utilizzazione", 0.6);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Ingresso", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Portico", "Utilizzazione", 0.3);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Servizi", "Utilizzazione", 1);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Taverne interrate", "Utilizzazione", 0.5);
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, "Mansarde e sottotetti", "Utilizzazione", 0.5);
        }

        /// <summary>
        /// Looks up the room coefficient by its description, always under Tipo "Utilizzazione". For
        /// example, "Balcone" gives 0.25. It returns 0 when no row matches.
        /// </summary>
        public static double getCoeff(csiComponent component, string descrizione)
        {
            csiCoefficienteVanoStiImm record = (csiCoefficienteVanoStiImm)component.getObject(3052, "Tipo", "Utilizzazione", "Descrizione", descrizione);
            if (record!=null) return record.Valore;
            return 0;                
        }

        public override string objectName()
        {
            return "CoefficienteVanoStiImm";
        }

        public override int csiType()
        {
            // Must stay 3052, because getCoeff and checkCoefficienteVano pass that literal.
            return 3052;
        }

        /// <summary>
        /// Unlike the unit check, duplicates are judged by Descrizione alone. So on insert, the
        /// same description under a second Tipo is refused as already used.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert
                && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già utilizzata");
            else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            else return csiCheck.getTrue();
        }


        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            // The icon id is fixed, whatever the mode.
            return 264;
        }

        public static void checkCoefficienteVano(csiComponent component, string Descrizione, string Tipo, double value)
        {
            csiCoefficienteVanoStiImm.checkCoefficienteVano(component, Descrizione, Tipo, value, "");
        }
        /// <summary>
        /// Same create-if-absent seeding as for the unit coefficients. "Utilizzazione" is in this
        /// class's list, so the Tipo setter stores it.
        /// </summary>
        public static void checkCoefficienteVano(csiComponent component, string Descrizione, string Tipo, double value, string criterio)
        {
            csiCoefficienteVanoStiImm record = (csiCoefficienteVanoStiImm)component.getObject(3052, "Descrizione", Descrizione, "Tipo", Tipo);
            if (object.Equals(record, null))
            {
                record = new csiCoefficienteVanoStiImm(component);
                record.createDataRow();
                record.setDefault();
                record.Descrizione = Descrizione;
                record.Tipo = Tipo;
                record.Valore = value;
                record.Criterio = criterio;
                component.addNewObject(record);
            }
        }

        #region ADDITIONAL PROPERTIES

        /// <summary>
        /// Drop-down converter for this class's Tipo, restricted to its own list.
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.ComponentType.Name == "csiCoefficienteVanoStiImm"
                    && context.PropertyDescriptor.Name == "Tipo")
                    return new StandardValuesCollection(_ListofTipoCoefficiente);
                else
                    return null;
            }
        }

        /// <summary>
        /// The allowed Tipo values for rooms. "Luminosità" is the fallback the getter returns for a
        /// value missing from the list.
        /// </summary>
        internal static string[] _ListofTipoCoefficiente =  {        
            "Luminosità",
            "Prospetto",
            "Orientamento",
            "Altezza",
            "Utilizzazione"
        };

        [Description("Tipo di coefficiente"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter)), RefKey(1, "Luminosità;Prospetto;Orientamento;Altezza;Utilizzazione")]
        public string Tipo
        {
            set
            {
                // A value missing from the list is ignored, and the previous Tipo is kept.
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == value)
                        setVar("Tipo", _ListofTipoCoefficiente[i - 1]);
            }
            get
            {
                string defval = getVarS("Tipo");
                // A stored value not in the list reads back as the first entry.
                for (int i = 1; i <= _ListofTipoCoefficiente.Length; i++)
                    if (_ListofTipoCoefficiente[i - 1] == defval)
                        return defval;
                return _ListofTipoCoefficiente[0];
            }
        }

        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            set { setVar("Descrizione", value); }
            get { return getVarS("Descrizione"); }
        }

        /// <summary>
        /// Same ]0;2] range as the unit coefficient. A value outside it is reported and not stored.
        /// </summary>
        [Description("Valore"), Category("A) Generale")]
        [Range("]0;2]")]
        public double Valore
        {
            set
            {
                if (checkRange("Valore", value)) setVar("Valore", value); else showRange("Valore");
            }
            get { return getVarD("Valore"); }
        }

        [Description("Criterio per la selezione automatica"), Category("A) Generale")]
        public string Criterio
        {
            set { setVar("Criterio", value); }
            get { return getCheckString("Criterio", ""); }
        }
        #endregion
    }

    /// <summary>
    /// One yearly cash-flow row, of type 3055. Only Flusso can be set through this class. Anno,
    /// Sconto and FlussoScontato are read-only here.
    /// </summary>
    public class csiFlussoAnnuale : csiObject
    {
        public csiFlussoAnnuale(csiComponent component)
            : base(component, 0)
        {
        }


        public csiFlussoAnnuale(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Unlike the coefficient classes, this constructor calls init() when bInit is true.
        /// </summary>
        public csiFlussoAnnuale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override string objectName()
        {
            return "FlussoAnnuale";
        }

        public override int csiType()
        {
            return 3055;
        }

        /// <summary>
        /// No setter, so the year is read from the stored row only.
        /// </summary>
        [Description("Anno"), Category("A) Generale")]
        public int Anno
        {
            get { return getVarI("Anno"); }
        }

        [Description("Flusso [euro]"), Category("A) Generale")]
        public double Flusso
        {
            set { setVar("Flusso", value); }
            get { return getVarD("Flusso"); }
        }

        /// <summary>
        /// Shown with four decimals through the library double converter.
        /// </summary>
        [Description("Coefficiente di sconto"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(4)]
        public double Sconto
        {
            get { return getVarD("Sconto"); }
        }

        /// <summary>
        /// Shown with two decimals, as an amount in euro.
        /// </summary>
        [Description("Flusso scontato [euro]"), Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(2)]
        public double FlussoScontato
        {
            get { return getVarD("FlussoScontato"); }
        }

    }
}
