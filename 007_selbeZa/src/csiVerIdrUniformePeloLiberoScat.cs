/*
 * Extends the rectangular section to a box section with an optional fondello. The fondello's kind,
 * its radius Rf, the bottom slope If and the fondello roughness Kf are extra stored values, passed
 * with B, H and K to a sezScat. objStringConverter limits TipoFondello to the three entries of
 * _ListofTipoFondello, and createSez turns the chosen entry into an index. Tipologia changes are
 * handled entirely by the rectangular base, while a change of formula resets both K and Kf.
 */
namespace selbeZa
{
	using System;
	using System.Drawing.Design;

	using System.ComponentModel;

    public class csiVerIdrUniformePeloLiberoScat : csiVerIdrUniformePeloLiberoRett
	{
		#region constructors
		public csiVerIdrUniformePeloLiberoScat(csiComponent component) : base(component, 0)
		{
		}
		public csiVerIdrUniformePeloLiberoScat(csiComponent component, int index) : base(component, index)
		{
		}
		public csiVerIdrUniformePeloLiberoScat(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}
        #endregion
        #region external methods
        public override void setDefault()
        {
			base.setDefault();
			h = 0.5;
		}
		public override string objectName()
		{
			return "VerIdrUniformePeloLiberoScat";
		}
		public override int csiType()
		{
			return 3263;
		}
		public override int getIcon(int mode)
		{
			return 1294;
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
            if (ac.cmd == csiActionCmd.CHECK_RECORD)
            {
				if (ac.mode == 0 || ac.mode == 1)
				{
					ac.columns = "Nome;Base;Altezza;Fondello;K;Pendenza;Qmax";
				}
				else if (ac.mode == 2)
				{
					ac.columns = "Nome;Base;Altezza;Fondello;K;Pendenza;Qmax;Q,h";
				}
			}
			return ac;
		}
		public override void createSez()
		{
			// The position returned by ExtStrings.indexOf is reduced by one before it is passed as
			// the fondello kind, so the order of _ListofTipoFondello must stay in step with
			// sezScat.
			int idx = ExtStrings.indexOf(TipoFondello, _ListofTipoFondello) - 1;
			sez = new sezScat("Sez", idx, B, H, If, Rf, DefNet.getTipoFormula(Formula), K, Kf);
		}
		public override void onChangeTipologia()
		{
			base.onChangeTipologia();
		}
		/// <summary>
		/// The base resets K, and Kf gets the same formula default here, written with setVar so the
		/// Kf setter's check does not run.
		/// </summary>
		public override void onChangeScabrezza()
		{
			base.onChangeScabrezza();
			setVar("Kf", DefNet.getDefaultScabrezza(Formula));
		}
		public override bool recalc(string name)
		{
			return base.recalc(name);
		}
		#endregion
		#region properties
		/// <summary>
		/// This static list gives both the drop-down choices and the lookup table used in
		/// createSez, and its first entry is the default for TipoFondello.
		/// </summary>
		private static string[] _ListofTipoFondello = new string[]{ "senza fondello", "fondello laterale", "fondello centrale" };
		/// <summary>
		/// Makes the property grid offer a fixed, exclusive list of values. Only the TipoFondello
		/// property gets the list; for any other property null is returned.
		/// </summary>
		public class objStringConverter : StringConverter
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
				if (context.PropertyDescriptor.Name.Equals("TipoFondello")) return new StandardValuesCollection(_ListofTipoFondello);
				return null;
			}
		}
		[DisplayName("Fondello")]
		[Category("B) Sezione")]
		[TypeConverter(typeof(objStringConverter))]
		public string TipoFondello
		{
			// getCheckString falls back to the first list entry, "senza fondello", as the default.
			get { return getCheckString("TipoFondello", 
				_ListofTipoFondello[0]); }
			set { setVar("TipoFondello", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.yd),
		DisplayName("Raggio fondello"),
		Description("Raggio del fondello"), 
		Category("B) Sezione")]
		public double Rf
		{
			get { return getVarD("Rf"); }
			// Rf and If are stored before onChangeGeometria runs, in the same way the base handles
			// B and H.
			set {
                setVar("Rf", value);
                onChangeGeometria();
            }
		}

		[DisplayName("Pendenza fondo"),
		Description("Pendenza fondo dello scatolare [m/m]"), 
		Category("B) Sezione")]
		public double If
		{
			get { return getVarD("If"); }
			set
			{
                setVar("If", value);
                onChangeGeometria();
            }
        }
        [DisplayName("Scabrezza fondello"),
		Description("Coefficiente di scabrezza del fondello"), 
		Category("B) Sezione")]
		public double Kf
		{
			get { return getVarD("Kf"); }
			set {
                // An invalid Kf is reported and the previous value is kept.
                string sErr = DefNet.checkScabrezza(Formula, value);
                if (!sErr.Equals(""))
                {
                    csiActionCommand.ShowMessage(component, this, sErr);
                    return;
                }
                setVar("Kf", value);
			}
		}
        #endregion
        #region drawing methods
        public override void draw(csiDrawMode mode)
		{
			base.draw(mode);
        }
		#endregion
    }
}
