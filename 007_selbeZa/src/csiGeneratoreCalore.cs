/*
 * Models a heat generator whose shown data depend on the string returned by getExt(). With
 * "camini" it shows flue power and temperature ranges from the typology, with "gasflux" the
 * nominal power and residual pressure, with "thermo" the heating flow values, and with "idrosan"
 * the domestic hot-water values. The tooltip, hidden properties and verification all branch on
 * that same string. As a plant element it heads a chain: getImpiantoProperty sums values from
 * branch objects whose Origine equals this object's link name, and getImpiantoNext follows the
 * same link. Moving the base point passes the change to the linked type-479 segments.
 */
using edsLibrary;
using edsLibrary.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using math;
using System.Drawing.Design;
using edsLibrary.Ot;

namespace selbeZa
{
	public class csiGeneratoreCalore : csiEnergyConversionDevice
	{
		public static string _current = "";
		private const string catGenerale = "A) Generale";
		private const string catACS = "C) ACS";
		private const string catElettrico = "E) Alimentazione";
		private const string catScaricoFumi = "F) Scarico fumi";
		private const string catGAS = "G) Gas";
		private const string catCalcoloRiscaldamento = "R) Calcolo riscaldamento";

		#region construzioni
		public csiGeneratoreCalore(csiComponent component) : base(component)
		{
		}
		/// <summary>
		/// This overload does not call init; only the bInit overload can.
		/// </summary>
		public csiGeneratoreCalore(csiComponent component, int index) : base(component, index)
		{
		}
		public csiGeneratoreCalore(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}
		public override void init()
		{
			base.init();
		}
		#endregion

		/// <summary>
		/// Order matters: base defaults come first, then the values copied from the object of this
		/// type that the component returns, then a fresh name. Because the name is assigned last,
		/// it is the one that stays.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
		}
		public override string objectName()
        {
			return "GeneratoreCalore";
		}
		public override string objectListName()
        {
			return "GeneratoriCalore";
		}
		public override int csiType()
        {
			return 542;
		}

		public override string getLinkName()
		{
			return "Generatore." + Nome;
		}
		public override int getIcon(int mode)
		{
			return 1089;
		}
		public override string getTooltip(csiDrawMode mode)
		{
			// Every extension other than "camini" and "gasflux", "thermo" included, shows flow,
			// head loss and flow/return temperatures. With ext "camini", Qfmax 24 and Qfmin 8, the
			// line reads "Qmax/Qmin=24/8 kW". A tipologia must be assigned.
			string ext = getExt();
			string txt = objectName() + "." + Nome;
			if (mode.drawmode == (int)csiDrawModes.GD_UPDMODE_3D)
			{
				txt += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " cm)";
			}
			txt += "\r\n" + getTipologia().Nome + " (" + getTipologia().Descrizione + ")";
			if (ext.Equals("camini"))
			{
				txt += "\r\nQmax/Qmin=" + Qfmax.ToString("0.##") + "/" + Qfmin.ToString("0.##") + " kW";
				txt += "\r\nTmax/Tmin=" + Twmax.ToString("0.##") + "/" + Twmin.ToString("0.##") + " °C";
			}
			else if (ext.Equals("gasflux"))
			{
				txt += "\r\nQn=" + Qn.ToString("0.##") + " kW";
			}
			else
			{
				txt += "\r\nG=" + G.ToString("0.##") + "l/h H=" + H.ToString("0.##") + " kPa";
				txt += "\r\nTm/Tr=" + Tm.ToString("0.##") + "/" + Tr.ToString("0.##") + " °C";
			}
			return txt;
		}

        public override string[] getHideProperties()
        {
            bool b_thermo = false, b_idrosanitario = false, b_camini = false, b_gasflux = false;
            string ext = getExt();
            if (ext.Equals("thermo")) { b_thermo = true; }
            if (ext.Equals("idrosan")) { b_idrosanitario = true; }
            if (ext.Equals("camini")) { b_camini = true; }
            if (ext.Equals("gasflux")) { b_gasflux = true; }

            List<string> hiddenprops = new List<string>(base.getHideProperties());
			hiddenprops.AddRange(new[] { "Tipo" });

			// XLog and YLog are taken out of the base's hidden list so they show; List.Remove does
			// nothing when a name is absent. Q is always hidden.
			hiddenprops.Remove("XLog");
			hiddenprops.Remove("YLog");
			hiddenprops.Add("Q");
			// Each group stays visible only for its own extension. With ext "thermo", Pacs, UC,
			// Qo, the four flue values, Qn and Pr are hidden, and G, H, Tm and Tr remain. An
			// unknown extension hides all four groups.
			if (!b_thermo) { hiddenprops.AddRange(new[] { "G", "H", "Tm", "Tr" }); }
			if (!b_idrosanitario) { hiddenprops.AddRange(new[] { "Pacs", "UC", "Qo" }); }
			if (!b_camini) { hiddenprops.AddRange(new[] { "Qfmax", "Qfmin", "Twmax", "Twmin" }); }
			if (!b_gasflux) { hiddenprops.AddRange(new[] { "Qn", "Pr" }); }
			return hiddenprops.ToArray();
		}

		public override void copyFrom(csiObject csiObj)
		{
			// Only the stored values Pacs, Qo and Qn are copied; the flue values are read from the
			// tipologia. The cast throws if the source is another type.
			base.copyFrom(csiObj);
			csiGeneratoreCalore generatore = (csiGeneratoreCalore)csiObj;
			Pacs = generatore.Pacs;
			Qo = generatore.Qo;
			Qn = generatore.Qn;
		}

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.verify)
            {
				// These extension checks run before the base check, which is reached only if they
				// pass. A zero in either bound fails: Qfmax 24 with Qfmin 0 returns the flue-power
				// message before the temperatures are tested.
				string ext = getExt();
				if (ext.Equals("camini"))
				{
					if (Qfmax == 0 || Qfmin == 0)
					{
						return csiCheck.getFalse("Potenza al focolare minima o massima nulla");
					}
					if (Twmax == 0 || Twmin == 0)
					{
						return csiCheck.getFalse("Temperatura uscita fumi minima o massima nulla");
					}
				}
				else if (ext.Equals("thermo") || ext.Equals("gasflux"))
				{
					if (Qn == 0)
					{
						return csiCheck.getFalse("Potenza nominale nulla");
					}
				}
				return base.getCheck(mode);
			}
			else 
			{
				// Outside verify mode the rules match the fireplace's: insert mode first rejects a
				// duplicate name, then every such mode rejects an empty name.
				if (mode == csiObject.checkMode.insert)
				{
					if (component.getDataCount(csiType(), "Nome", Nome) > 0)
					{
						return csiCheck.getFalse("Nome già utilizzato");
					}
				}
				if (Nome.Equals(""))
				{
					return csiCheck.getFalse("Nome non assegnato");
				}
			}

			return csiCheck.getTrue();
		}


        public override string getGeometryType(string viewtype)
        {
			// Point geometry in plan, schema and 3D views; the empty string for any other view.
			if (viewtype == "pianta" || viewtype == "schema" || viewtype == "3D")
            {
				return "puntuale";
			}
			return "";
		}

		public override bool isRotation(string viewtype)
        {
            if (viewtype.Equals("pianta"))
            {
				return true;
			}
			return false;
		}

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;Pacs;UC;Piano;Stile";
			}
			return ac;
		}

        public override Dictionary<string, csiActionCommand> getCommands()
        {
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (commands == null)
			{
				commands = new Dictionary<string, csiActionCommand>();
			}
			csiTipologia tipologia = getTipologia();
			if (!object.Equals(tipologia, null))
			{
				csiActionCommand ac = new csiActionCommand(tipologia.component, this);
				ac.cmd = 30;
				ac.ot_type = 208;
				ac.objID = tipologia.ID;
				ac.icon = 1057;
				ac.bDataEditView = true;
				ac.bCADView = true;
				ac.title = "Parametri tipologia";
				ac.bMultipleAction = false;
				commands.Add(ac.title, ac);
			}
			return commands;
		}

		public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
			//assegnazione tipologia e stile di default
			if(req.ac.csiObj != null)
            {
				req.ac.csiObj.setVar("Stile", "CaldaiaMurale");
				req.ac.csiObj.setVar("Tipologia", "CaldaiaMurale");
			}
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
			double val = 0;
			// Unknown names, and Hct with dir 0 or less, leave val at 0.
			if (Name.Equals("UCf"))
			{
				//trova i diramatori che escono dal generatore
				csiObject[] diramatori = component.getObjects(479, "Origine", getLinkName(), true);
				if (!object.Equals(diramatori, null))
				{
					foreach (csiObject diramatore in diramatori)
					{
						val += ((csiDiramazioneIdrico)diramatore).getImpiantoProperty("UCc", dir, end);
					}
				}
			}
			else if (Name.Equals("Hct") && dir > 0)
			{
				//trova i fustelli che escono dal generatore
				csiObject[] fustelli = component.getObjects(549, "Origine", getLinkName(), true);
				if (!object.Equals(fustelli, null))
				{
					foreach (csiObject fustello in fustelli)
					{
						val += ((csiDiramazioneIdrico)fustello).getImpiantoProperty(Name, dir, end);
					}
				}
			}
			else if (Name.Equals("Qn"))
			{
				val = Qn;
			}
			else if (Name.Equals("Qv"))
			{
				// The fixed divisor turns Qn into Qv: Qn 24 gives 24·3600/38162 ≈ 2.26.
				double a = 38162;
				val = Qn * 3600 / a;
			}
			return val;
        }

        public point3D getImpiantoPoint()
        {
			return getBasePoint();
		}

        public virtual ICsiElementoImpianto getImpiantoNext()
        {
			// Returns the type-549 object whose Origine is this link name; these are the same
			// objects summed for Hct. A null result stays null through the cast, and an object of
			// another type makes the cast throw.
			return (ICsiElementoImpianto)component.getObject(549, "Origine", getLinkName());
		}

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
			// No previous element is reported.
			return null;
		}

		#region proprietà
		[Description("Combustibile")]
		[Category(catGenerale)]
		public string Combustibile
		{
			// Falls back to "(non assegnato)" when no tipologia is assigned, unlike the flue
			// getters below, which dereference it directly.
			get { csiTipologia tip = getTipologia(); if (tip != null) { return setVarS("Combustibile", tip.getParameterS("Combustibile")); } return "(non assegnato)"; }
		}
		#endregion

		#region proprietà impianto
		[SdMAttribute(uSdM.mca, uSdM.mca)]
		[Description("Pressione in uscita dell'acqua calda sanitaria")]
		[Category(catACS)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pacs
		{
			// Stored directly on the object, unlike the flue values, and copied by copyFrom.
			get { return getVarD("Pacs"); }
			set { setVar("Pacs", value); }
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Unità di carico totali")]
		[Category(catACS)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double UC
		{
			get { return getVarD("UC"); }
			set { setVar("UC", value); }
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("ACS richiesta")]
		[Category(catACS)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qo
		{
			get { return getVarD("Qo"); }
			set { setVar("Qo", value); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza massima")]
		[Category(catScaricoFumi)]
		[Description("Potenza massima al focolare")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qfmax
		{
			// Index 1 of the tipologia's Qf parameter gives the maximum and index 2, in Qfmin, the
			// minimum; the Tw pair follows the same scheme.
			get { return setVarD("Qfmax", getTipologia().getParameterD("Qf", 1)); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza minima")]
		[Category(catScaricoFumi)]
		[Description("Potenza minima al focolare")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qfmin
		{
			get { return setVarD("Qfmin", getTipologia().getParameterD("Qf", 2)); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Temperatura massima")]
		[Category(catScaricoFumi)]
		[Description("Temperatura massima di uscita dei fumi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Twmax
		{
			get { return setVarD("Twmax", getTipologia().getParameterD("Tw", 1)); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Temperatura minima")]
		[Category(catScaricoFumi)]
		[Description("Temperatura minima di uscita dei fumi")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Twmin
		{
			get { return setVarD("Twmin", getTipologia().getParameterD("Tw", 2)); }
		}
		[SdMAttribute(uSdM.kW, uSdM.kW)]
		[DisplayName("Potenza termica")]
		[Category(catGAS)]
		[Description("Potenza termica nominale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qn
		{
			get { return getVarD("Qn"); }
			set { setVar("Qn", value); }
		}
		[SdMAttribute(uSdM.mbar, uSdM.mbar)]
		[DisplayName("Pressione residua")]
		[Category(catGAS)]
		[Description("Pressione residua")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Pr
		{
			// Read-only here; G, Q, H, Tm and Tr below are likewise only read from stored
			// variables.
			get { return getVarD("Pr"); }
		}

		[SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
		[Description("Portata totale")]
		[Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double G
		{
			get { return getVarD("G"); }
		}
		[SdMAttribute(uSdM.kcal_h, uSdM.kcal_h)]
		[Description("Potenza termica servita")]
		[Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Q
		{
			get { return getVarD("Q"); }
		}
		[SdMAttribute(uSdM.kPa, uSdM.kPa)]
		[Description("Perdita di carico totale")]
		[Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double H
		{
			get { return getVarD("H"); }
		}
		[SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
		[Description("Temperatura di mandata al circuito di riscaldamento")]
		[DisplayName("Temperatura di mandata")]
		[Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Tm
		{
			get { return getVarD("Tm"); }
		}
		[SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
		[Description("Temperatura di ritorno dal circuito di riscaldamento")]
		[DisplayName("Temperatura di ritorno")]
		[Category(catCalcoloRiscaldamento)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Tr
		{
			get { return getVarD("Tr"); }
		}
		#endregion

		public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{
			// Passes the old and new base point to csiFlowSegment.updateEstremi for type-479
			// objects. Views are refreshed only if it returns true.
			if(csiFlowSegment.updateEstremi(component, mode, 479, this, fromPt, toPt))
            {
				component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
			}
		}
	}
}
