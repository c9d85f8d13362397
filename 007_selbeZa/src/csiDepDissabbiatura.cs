/*
 * Models a sand-removal tank stage of a plant. Its values are stored by name, read with
 * getVarD/getVarS, written with setVar and shown in a property grid by category. recalc is the
 * entry point: ExecuteAction action 99 calls it with a property name. It clears the eight check
 * strings and, when the extension is "dep", refreshes inflows and pipe diameter from the plant. It
 * then either sizes the tank ("@default") or only computes ("@calc"). The pipe-section model that
 * "@calc" uses lives in the static field sez, so every instance reads the section most recently
 * built by any of them. Tipo decides which properties are hidden, which edit template loads and
 * the tank length chosen by "@default".
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
	public class csiDepDissabbiatura : csiElementoDep
	{
		/// <summary>
		/// Allowed values for Tipo, offered as a closed drop-down by objStringConverter; the first
		/// entry is the fallback the Tipo getter passes to getCheckString.
		/// </summary>
		public static string[] _ListofTipo = {"A canale", "Aerato" };
    public static sezCirc sez = null;

    public csiDepDissabbiatura(csiComponent component) : base(component)
    {
    }

    public csiDepDissabbiatura(csiComponent component, int index) : base(component, index)
    {
    }

    /// <summary>
    /// init runs only when bInit is true; otherwise the stored values are left as they are.
    /// </summary>
    public csiDepDissabbiatura(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit == true)
      {
        init();
      }
    }

    public override void setDefault()
    {
      base.setDefault();
      // Runs after the base defaults, so values copied from the object the component returns for
      // this type code override them.
      copyFrom(component.getObject(csiType()));
    }

    public override void init()
    {
      base.init();

      // Each value is replaced only when it is exactly zero, so anything already set, even a
      // negative number, survives; e.g. D 0 becomes 600 mm and Pendenza 0 becomes 1 %.
      if (D == 0)
      {
        D = 600;
      }
      if (Pendenza == 0)
      {
        Pendenza = 1;
      }
      if (Alt == 0)
      {
        Alt = 2;
      }
      if (Lung == 0)
      {
        Lung = 6;
      }
      if (Larg == 0)
      {
        Larg = 3;
      }
      if (Cis == 0)
      {
        Cis = 20;
      }
    }
        
		[SdM(uSdM.mc_h, uSdM.mc_h)]
		[DisplayName("Portata media")]
		[Description("Portata media in dissabbiatura")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("C) Ingressi")]
		[Decimal(3)]
		public double Qmedia
		{
			get
			{
				return getVarD("Qmedia");
			}
			set
			{
				setVar("Qmedia", value);
			}
		}
		[SdM(uSdM.mc_h, uSdM.mc_h)]
		[DisplayName("Portata massima")]
		[Description("Portata massima in dissabbiatura")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("C) Ingressi")]
		[Decimal(3)]
		public double Qmax
		{
			get
			{
				return getVarD("Qmax");
			}
			set
			{
				setVar("Qmax", value);
			}
		}
		/// <summary>
		/// Several methods compare this to the literal "A canale"; any other value is handled as
		/// the aerated layout.
		/// </summary>
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		[Description("Tipo di dissabbiatore")]
		public string Tipo
		{
			get
			{
				return getCheckString("Tipo", _ListofTipo[0]);
			}
			set
			{
				setVar("Tipo", value);
			}
		}
		[SdM(uSdM.mm, uSdM.mm)]
		[DisplayName("Diametro")]
		[Description("Diametro dell'adduzione")]
		[Category("E) Adduzione")]
		public double D
		{
			get
			{
				return getVarD("D");
			}
			set
			{
				setVar("D", value);
			}
		}
		[DisplayName("Pendenza di calcolo")]
		[Description("Pendenza di calcolo della tubazione %")]
		[Category("E) Adduzione")]
		public double Pendenza
		{
			get
			{
				return getVarD("Pendenza");
			}
			set
			{
				setVar("Pendenza", value);
			}
		}
		[SdM(uSdM.mc_h, uSdM.mc_h)]
		[DisplayName("Portata massima del tubo")]
		[Description("Capacità massima del tubo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("E) Adduzione")]
		[Decimal(2)]
		public double Qmaxtubo
		{
			get
			{
				return getVarD("Qmaxtubo");
			}
		}
		[SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
		[DisplayName("Velocità alla Qmax")]
		[Description("Velocità alla portata max")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("E) Adduzione")]
		[Decimal(2)]
		public double VQmax
		{
			get
			{
				return getVarD("VQmax");
			}
		}
		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("Tirante alla Qmax")]
		[Description("Tirante alla portata max")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("E) Adduzione")]
		public double hQmax
		{
			get
			{
				return getVarD("hQmax");
			}
		}
		[SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
		[DisplayName("Velocità alla Qmedia")]
		[Description("Velocità alla portata media")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("E) Adduzione")]
		[Decimal(2)]
		public double VQmedia
		{
			get
			{
				return getVarD("VQmedia");
			}
		}
		[SdM(uSdM.cm, uSdM.cm)]
		[DisplayName("Tirante alla Qmedia")]
		[Description("Tirante alla portata media")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("E) Adduzione")]
		public double hQmedia
		{
			get
			{
				return getVarD("hQmedia");
			}
		}
		[DisplayName("Carico idrico superficiale")]
		[Description("Carico idrico superficiale mc/mq x h")]
		[Category("A) Generale")]
		public double Cis
		{
			get
			{
				return getVarD("Cis");
			}
			set
			{
				setVar("Cis", value);
			}
		}
		[SdM(uSdM.mq, uSdM.mq)]
		[DisplayName("Superficie minima")]
		[Description("Superficie minima di progetto")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("F) Vasca")]
		public double Smin
		{
			get
			{
				return getVarD("Smin");
			}
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza della vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("F) Vasca")]
		public double Lung
		{
			get
			{
				return getVarD("Lung");
			}
			set
			{
				setVar("Lung", value);
			}
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Larghezza")]
		[Description("Larghezza della vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("F) Vasca")]
		public double Larg
		{
			get
			{
				return getVarD("Larg");
			}
			set
			{
				setVar("Larg", value);
			}
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Altezza")]
		[Description("Altezza della vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("F) Vasca")]
		public double Alt
		{
			get
			{
				return getVarD("Alt");
			}
			set
			{
				setVar("Alt", value);
			}
		}
		[SdM(uSdM.mq, uSdM.mq)]
		[DisplayName("Superficie")]
		[Description("Superficie effettiva di progetto")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("F) Vasca")]
		public double Sup
		{
			get
			{
				return getVarD("Sup");
			}
		}
		[SdM(uSdM.mq, uSdM.mq)]
		[DisplayName("Volume")]
		[Description("Volume effettivo di progetto")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("F) Vasca")]
		public double Vol
		{
			get
			{
				return setVarD("Vol", Lung * Larg * Alt);
			}
		}
		/// <summary>
		/// Hours, from Vol / Qmax; Verifica6 multiplies it by 60 to compare minutes. Because this
		/// is double arithmetic, a Qmax of zero gives an infinite value rather than throwing.
		/// </summary>
		[SdM(uSdM.ore, uSdM.ore)]
		[DisplayName("Tempo di detenzione")]
		[Description("Tempo di detenzione minimo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("F) Vasca")]
		public double tmin
		{
			get
			{
				return getVarD("tmin");
			}
		}
		[DisplayName("Carico idrico superficiale effettivo")]
		[Description("Carico idrico superficiale effettivo mc/mq x h")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("F) Vasca")]
		public double Cis_eff
		{
			get
			{
				return getVarD("Cis_eff");
			}
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Profondità diffusori")]
		[Description("Profondità diffusori")]
		[Category("S) Sistema di aerazione")]
		public double Hdiff
		{
			get
			{
				return getVarD("Hdiff");
			}
			set
			{
				setVar("Hdiff", value);
			}
		}
		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Qaria")]
		[Description("Portata di aria\r\nProcedure Imhoff 1.5mc aria/mc Vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("S) Sistema di aerazione")]
		public double Qaria
		{
			get
			{
				return getVarD("Qaria");
			}
			set
			{
				setVar("Qaria", value);
			}
		}
		[DisplayName("Energia liquame")]
		[Description("Energia specifica fornita al liquame Wh/mc")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("S) Sistema di aerazione")]
		public double e_liquame
		{
			get
			{
				return getVarD("e_liquame");
			}
		}
		[SdM(uSdM.W, uSdM.W)]
		[DisplayName("Potenza")]
		[Description("Potenza immessa in vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("S) Sistema di aerazione")]
		public double W_vasca
		{
			get
			{
				return getVarD("W_vasca");
			}
		}
		[SdM(uSdM.W_mq, uSdM.W_mq)]
		[DisplayName("Potenza specifica")]
		[Description("Potenza specifica immessa in vasca")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Category("S) Sistema di aerazione")]
		public double wspec_vasca
		{
			get
			{
				return getVarD("wspec_vasca");
			}
		}
		[DisplayName("Qmax")]
		[Description("Verifica portata massima adduzione")]
		[Category("V) Verifiche")]
		public string Verifica1
		{
			get
			{
				return getVarS("Verifica1");
			}
		}
		[DisplayName("Vmax")]
		[Description("Verifica velocità massima adduzione")]
		[Category("V) Verifiche")]
		public string Verifica2
		{
			get
			{
				return getVarS("Verifica2");
			}
		}
		[DisplayName("hmax")]
		[Description("Verifica tirante idrico massimo in adduzione")]
		[Category("V) Verifiche")]
		public string Verifica3
		{
			get
			{
				return getVarS("Verifica3");
			}
		}
		[DisplayName("Vmin")]
		[Description("Verifica velocità minima adduzione")]
		[Category("V) Verifiche")]
		public string Verifica4
		{
			get
			{
				return getVarS("Verifica4");
			}
		}
		[DisplayName("hmin")]
		[Description("Verifica tirante idrico minimo in adduzione")]
		[Category("V) Verifiche")]
		public string Verifica5
		{
			get
			{
				return getVarS("Verifica5");
			}
		}
		[DisplayName("Tempo di detenzione")]
		[Description("Verifica tempo di detenzione idraulica (in tempo di pioggia)")]
		[Category("V) Verifiche")]
		public string Verifica6
		{
			get
			{
				return getVarS("Verifica6");
			}
		}
		[DisplayName("Carico idrico superficiale")]
		[Description("Verifica carico idrico superficiale")]
		[Category("V) Verifiche")]
		public string Verifica7
		{
			get
			{
				return getVarS("Verifica7");
			}
		}
		[DisplayName("Potenza specifica in vasca")]
		[Description("Potenza specifica in vasca")]
		[Category("V) Verifiche")]
		public string Verifica8
		{
			get
			{
				return getVarS("Verifica8");
			}
		}
		public override string objectName()
    {
      return ("DepDissabbiatura");
    }

    /// <summary>
    /// Type code 271 is also the key setDefault uses to fetch the object it copies from.
    /// </summary>
    public override int csiType()
    {
      return (271);
    }
    public override int getIcon(int mode)
    {
      return 0x52D;
    }

    /// <summary>
    /// Starts from the base list; for the channel type it adds the aeration inputs, their results
    /// and the power check so they leave the grid, while the aerated type shows them all.
    /// </summary>
    public override string[] getHideProperties()
    {
      List<string> prop = new List<string>(base.getHideProperties());
      if (Tipo == "A canale")
      {
        prop.AddRange(new string[] { "Hdiff", "Qaria", "e_liquame", "W_vasca", "wspec_vasca", "Verifica8" });
      }
      return prop.ToArray();
    }

    /// <summary>
    /// Builds the hover text from Tipo and three of the stored check strings, joined by newlines.
    /// </summary>
    public override string getTooltip(csiDrawMode mode)
    {
      return (
             "Dissabbiatura (" + Tipo + ")" +
        "\nTempo di detenzione: " +    Verifica2 +
        "\nCarico idrico superficiale: " +    Verifica3 +
        "\nPotenza specifica in vasca: " +    Verifica4
        );
    }

    /// <summary>
    /// Suffixes the base template path with "_1" for the channel type and "_2" for any other Tipo,
    /// so each type loads its own layout.
    /// </summary>
    public override string getDataEditTemplate(int mode)
    {
      string op = component.getDataEditTemplateFilename(this, mode);
      if (Tipo == "A canale")
      {
        op = ExtPath.AppendTo(op, "_1");
      }
      else
      {
        op = ExtPath.AppendTo(op, "_2");
      }
      return (op);
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      csiCommand cmd = component.getCommandKey(getCommands(), action);

      // Action 99 treats param3 as the changed property name, recalculates, refreshes and reports
      // the action handled; other actions go to the base.
      if (action == 99)
      {
        recalc(param3);
        refresh();
        return true;
      }
      return (base.ExecuteAction(sender, action, param1, param2, param3));
    }

    public override bool recalc(string name)
    {
      // Changing Tipo redoes the full sizing, because the tank length rule depends on the type.
      if (name == "Tipo")
      {
        return recalc("@default");
      }

      // Clearing every check first means a run that stops early, such as a "Nome" change or a
      // missing section, leaves "-" and not earlier results.
      setVar("Verifica1", "-");
      setVar("Verifica2", "-");
      setVar("Verifica3", "-");
      setVar("Verifica4", "-");
      setVar("Verifica5", "-");
      setVar("Verifica6", "-");
      setVar("Verifica7", "-");
      setVar("Verifica8", "-");

      // Only with extension "dep" are inflows and pipe data pulled from the plant and its incoming
      // collector; otherwise the stored D is used, and a section is built only when D is positive.
      if (getExt().Equals("dep"))
      {
        setVar("Qmax", getImpianto().Qtot);
        setVar("Qmedia", getImpianto().Qn);
        csiCollettoreScarico coll = getImpianto().getCollettoreArrivo(this);
        if (coll != null)
        {
          setVar("D", coll.diametroInterno);
          setVar("pendenza", coll.pendenza_calc);
          // A zero diameter from the collector falls back to 600 mm, which the section receives as
          // 600 / 1000 = 0.6 m.
          if (D == 0)
          {
            setVar("D", "600");
          }
          if (Pendenza == 0)
          {
            setVar("pendenza", 1);
          }
          sez = new selbeZa.sezCirc("Adduzione", D / 1000, selbeZa.sezIdr.TipoFormulaPL.GS, 70);
        }
        else
        {
          // Without an incoming collector no section is built here, so sez keeps whatever an
          // earlier call left.
          setVar("D", "600");
          setVar("pendenza", 1);
        }
      }
      else
      {
        if (D > 0)
        {
          sez = new selbeZa.sezCirc("Adduzione", D / 1000, selbeZa.sezIdr.TipoFormulaPL.GS, 70);
        }
      }

      // A name change ends here, after the checks are cleared and the inputs refreshed, with no
      // sizing or calculation.
      if (name.Equals("Nome"))
      {
        return true;
      }

      if (name.Equals("@default"))
      {
        Cis = 30;
        Hdiff = 2.5;
        Qaria = 1.7249999999999999 * Vol;
        // Area needed at the design load: Qmax 300 m³/h over Cis 30 gives 10 m².
        double Spot = Qmax / Cis;
        Alt = 2.5;
        // Channel tanks are 22 × Alt long (55 m at Alt 2.5), so Larg 10/55 ≈ 0.18 is raised to the
        // 4 m minimum; aerated tanks are 10 m long, giving 1 m, which is also raised to 4.
        if (Tipo == "A canale")
        {
          Lung = 22 * Alt;
          Larg = Spot / Lung;
          if (Larg < 4) Larg = 4;
        }
        else
        {
          Lung = 10;
          Larg = Spot / Lung;
          if (Larg < 4) Larg = 4;
        }
        // Taken after the dimensions change, so Vol is the new one: 10 × 4 × 2.5 = 100 m³ gives
        // Qaria 172.5.
        Qaria = 1.7249999999999999 * Vol;
        return(recalc("@calc"));
      }
      else if (name.Equals("@calc"))
      {
        // Without a section nothing is computed and every check stays "-".
        if (sez == null)
          return false;

        // The section works in m³/s and metres, so flows are divided by 3600 going in and the
        // capacity is multiplied by 3600 coming out.
        double qmax = sez.getQuMax(Pendenza / 100.0) * 3600.0;
        setVar("Qmaxtubo", qmax);
        double Vumax = sez.getVuMax(Pendenza / 100.0);
        // Depths come from each flow, then velocities from those depths, all at the same slope.
        double tiranteMax = sez.gethu(Qmax / 3600.0, Pendenza / 100.0);
        double tiranteMedio = sez.gethu(Qmedia / 3600.0, Pendenza / 100.0);
        double velMax = sez.getVu(tiranteMax, Pendenza / 100.0);
        double velMedia = sez.getVu(tiranteMedio, Pendenza / 100.0);
        setVar("hQmax", tiranteMax * 100);
        setVar("hQmedia", tiranteMedio * 100);
        setVar("VQmax", velMax);
        setVar("VQmedia", velMedia);
        setVar("Smin", Qmax / Cis);
        //=largh canale*Lung canale
        setVar("Sup", Lung * Larg);
        //=Sup*Prof (quello reale)
        setVar("Vol", Lung * Larg * Alt);
        // In hours: Vol 100 m³ over Qmax 300 m³/h gives 0.333 h, that is 20 minutes, which passes
        // Verifica6's 3-minute floor.
        setVar("tmin", Vol / Qmax);
        //=Qmax/Area canale
        setVar("Cis_eff", Qmax / (Lung * Larg));
        double fattore = 1;
        // With Hdiff 2.5 m this is 28.21 × ln 1.25 ≈ 6.29; dividing by fattore 1 leaves it
        // unchanged.
        setVar("e_liquame", 28.21 / fattore * Math.Log(1.0 + Hdiff / 10.0));
        // Power is that energy times Qaria, 6.29 × 172.5 ≈ 1085, and per volume 1085 / 100 ≈ 10.9,
        // which is inside Verifica8's 10 to 20 band.
        setVar("W_vasca", e_liquame * Qaria);
        setVar("wspec_vasca", W_vasca / Vol);

        double vmax = 4.0;
        // Limits are in centimetres to match hQmax and hQmedia: D 600 mm gives hmax 54 and hmin
        // 12.
        double hmax = (double)D / 10.0 * 0.9;
        double vmin = 0.3;
        double hmin = (double)D / 10.0 * 0.2;
        // Each check hands checkVerifica its key, its condition, a pass text and a fail text.
        checkVerifica("Verifica1", Qmax <= qmax,
          "Verificata Q(" +  ExtConvert.ToString(Qmax) + ")<=" + ExtConvert.ToString(qmax),
          "Non verificata Q>" + ExtConvert.ToString(qmax));
        checkVerifica("Verifica2", VQmax <= vmax,
          "Verificata V(" + ExtConvert.ToString(VQmax) + ")<=" + ExtConvert.ToString(vmax),
          "Non verificata V>" + ExtConvert.ToString(vmax));
        checkVerifica("Verifica3", hQmax <= hmax,
          "Verificata H(" + ExtConvert.ToString(hQmax) + ")<=" + ExtConvert.ToString(hmax),
          "V>" + ExtConvert.ToString(hmax));
        checkVerifica("Verifica4", VQmedia >= vmin,
          "Verificata V(" + ExtConvert.ToString(VQmedia) + ")>=" + ExtConvert.ToString(vmin),
          "Non verificata V<" + ExtConvert.ToString(vmin));
        checkVerifica("Verifica5", hQmedia <= hmin,
          "Verificata H(" + ExtConvert.ToString(hQmedia) + ")<=" + ExtConvert.ToString(hmin),
          "V>" + ExtConvert.ToString(hmin));
        checkVerifica("Verifica6", tmin*60.0 >= 3.0,
          "Verificato t(" + ExtConvert.ToString(tmin * 60) + ")>=3 min",
          "Non verificato t(" + ExtConvert.ToString(tmin * 60) + ")<3 min");
        checkVerifica("Verifica7", Cis_eff <= Cis,
          "Verificato Csi(" + ExtConvert.ToString(Cis_eff) + ")<=" + ExtConvert.ToString(Cis),
          "Non verificato Csi(" + ExtConvert.ToString(Cis_eff) + ")>" + ExtConvert.ToString(Cis));
        checkVerifica("Verifica8", wspec_vasca >= 10 && wspec_vasca <= 20,
          "Verificato",
          "Non verificato");
        return true;
      }
      return recalc("@calc");
    }

    /// <summary>
    /// Makes the Tipo grid entry a closed drop-down of _ListofTipo; for any other property it
    /// returns no list.
    /// </summary>
    class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }

      public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Tipo"))
        {
          return new StandardValuesCollection(csiDepDissabbiatura._ListofTipo);
        }
        return null;
      }
    }
  }
}
