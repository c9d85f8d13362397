/*
 * Models a uniform-flow free-surface check for a section made of a savanella and a banchina. Every
 * dimension and roughness is stored as a named variable through getVarD and setVar, and createSez
 * turns these values into a sezBanc section. setDefault lays its values on top of the base
 * defaults, and checkActionCommand chooses the columns used by a record check. The Ks and Kb
 * setters check each roughness against the selected Formula before storing it, and the attributes
 * set each value's label, unit conversion and grid category.
 */
namespace selbeZa
{
	using System;
	using System.Collections.Generic;
	using System.Drawing.Design;

	using System.ComponentModel;
    using System.Linq;

    public class csiVerIdrUniformePeloLiberoBanc : csiVerIdrUniformePeloLibero
	{
		#region constructors
		public csiVerIdrUniformePeloLiberoBanc(csiComponent component) : base(component, 0)
		{
		}
		public csiVerIdrUniformePeloLiberoBanc(csiComponent component, int index) : base(component, index)
		{
		}
		/// <summary>
		/// The bInit flag is accepted but not used; all three constructors only pass component and
		/// index to the base.
		/// </summary>
		public csiVerIdrUniformePeloLiberoBanc(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}
        #endregion
        #region external methods
        /// <summary>
        /// The base defaults run first, then h is set to 0.5 and both side slopes to 1.0, so these
        /// values override any the base assigned.
        /// </summary>
        public override void setDefault()
        {
			base.setDefault();
            h = 0.5;
			ScarpaS = 1.0;
			ScarpaB = 1.0;
		}
		public override string objectName()
		{
			return "VerIdrUniformePeloLiberoBanc";
		}
		public override int csiType()
		{
			return 3264;
		}
		public override int getIcon(int mode)
		{
			return 83;
		}
		/// <summary>
		/// Lists the inherited properties to keep out of the property grid; for this section type
		/// only Htot is hidden.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<String> ls = new List<string>();
			ls.AddRange(new string[] { "Htot" });
			return ls.ToArray();
		}
		/// <summary>
		/// For CHECK_RECORD the column list depends on the mode: modes 0 and 1 get the name,
		/// geometry, roughness, slope and Qmax columns, and mode 2 adds the Q,h pair. Any other
		/// mode or command returns ac unchanged.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
            if (ac.cmd == csiActionCmd.CHECK_RECORD)
            {
				if (ac.mode == 0 || ac.mode == 1)
				{
					ac.columns = "Nome;Bs;Hs;ScarpaS;Lb;H;ScarpaB;Ks;Kb;Pendenza;Qmax";
				}
				else if (ac.mode == 2)
				{
					ac.columns = "Nome;Bs;Hs;ScarpaS;Lb;H;ScarpaB;Ks;Kb;Pendenza;Qmax;Q,h";
				}
			}
			return ac;
		}
		/// <summary>
		/// Rebuilds the section from the current values. The arguments pass H before Lb, which is
		/// not the order the properties are declared in, so any edit must follow the sezBanc
		/// parameter order. The Formula name is converted to its formula type by DefNet.
		/// </summary>
		public override void createSez()
		{
			sez = new sezBanc(Nome, Bs, Hs, ScarpaS, H, Lb, ScarpaB, DefNet.getTipoFormula(Formula), Ks, Kb);
		}
		#endregion
		#region properties
		[SdMAttribute(uSdM.m, uSdM.yd), 
		DisplayName("Base savanella"), Description("Base savanella"), Category("B) Sezione")]
		public double Bs
		{
			get { return getVarD("Bs"); }
			set { setVar("Bs", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.yd), 
		DisplayName("Altezza savanella"), Description("Altezza savanella"), Category("B) Sezione")]
		public double Hs
		{
			get { return getVarD("Hs"); }
			set { setVar("Hs", value); }
		}

		[
		DisplayName("Scarpa savanella"), Description("Tangente dell'angolo della sponda savanella con la verticale [m/m]"), Category("B) Sezione")]
		public double ScarpaS
		{
			get { return getVarD("ScarpaS"); }
			set { setVar("ScarpaS", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.yd), 
		DisplayName("Larghezza Banchina"), Description("Larghezza banchina"), Category("B) Sezione")]
		public double Lb
		{
			get { return getVarD("Lb"); }
			set { setVar("Lb", value); }
		}

		[
		DisplayName("Scarpa banchina"), Description("Tangente dell'angolo della sponda banchina con la verticale [m/m]"), Category("B) Sezione")]
		public double ScarpaB
		{
			get { return getVarD("ScarpaB"); }
			set { setVar("ScarpaB", value); }
		}

		[SdMAttribute(uSdM.m, uSdM.yd), 
		DisplayName("Altezza totale"), Description("Altezza totale"), Category("B) Sezione")]
		public double H
		{
			get { return getVarD("H"); }
			set { setVar("H", value); }
		}


		[
		DisplayName("Scabrezza savanella"), Description("Coefficiente di scabrezza"), Category("C) Tratto")]
		public double Ks
		{
			get { return getVarD("Ks"); }
			set
			{
                // An empty string from checkScabrezza means the value is valid for the current
                // Formula; otherwise the message is shown and the previous Ks stays stored.
                string sErr= DefNet.checkScabrezza(Formula, value);
                if (!sErr.Equals(""))
                {
                    csiActionCommand.ShowMessage(component, this, sErr);
                    return;
                }
                setVar("Ks", value);
			}
		}

		[
		DisplayName("Scabrezza banchina"), Description("Coefficiente di scabrezza"), Category("C) Tratto")]
		public double Kb
		{
			get { return getVarD("Kb"); }
			set
			{
                // Same check as for Ks: an invalid value is reported and dropped, and the old Kb
                // is kept.
                string sErr = DefNet.checkScabrezza(Formula, value);
                if (!sErr.Equals(""))
                {
                    csiActionCommand.ShowMessage(component, this, sErr);
                    return;
                }
                setVar("Kb", value);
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
