using System;
using System.ComponentModel;

namespace selbeZa
{
	/// <summary>
	/// classe csiSezioneVerificaSolaioAcciaioSLU tipo di dato per SezioneVerificaSolaioAcciaio
	/// </summary>
	public class csiSezioneVerificaSolaioAcciaioSLU : csiObject
	{
		private const string catPosizione = "B) Posizione";
		private const string catSezione = "C) Sezione";
		private const string catCarichi = "D) Carichi";
		private const string catSollecitazioni = "S) Sollecitazioni";
		private const string catTensioniDeformazioni = "T) Tensioni e deformazioni";
		private const string catResistenza = "U) Resistenza";
		private const string catVerifica = "V) Verifica";

		/// <summary>
		/// Metodo Costruttore Sez.Verifica SolaioAcciaio campi vuoti
		/// </summary>
		/// <param name="component"></param>
		public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component) : base(component)
		{
		}

		/// <summary>
		/// Metodo Costruttore Sez.Verifica SolaioAcciaio completo
		/// </summary>
		/// <param name="component">istanza del componente che controlla gli oggetti del tipo procedura Verifica</param>
		/// <param name="index">indice o ID dell'oggetto Sezione SolaioAcciaio</param>
		public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component,int index) : base(component,index)
		{
			init();
		}

		/// <summary>
		/// Constructor Sez.Verifica SolaioAcciaio completo
		/// </summary>
		/// <param name="component">istanza del componente che controlla gli oggetti del tipo procedura Verifica</param>
		/// <param name="index">indice o ID dell'oggetto Sezione SolaioAcciaio</param>
		/// <param name="bInit">se true inizializza le proprietà dell'oggetto</param>
		public csiSezioneVerificaSolaioAcciaioSLU(csiComponent component,int index,bool bInit) : base(component,index)
		{
			if (bInit) init();
		}
		/// <summary>
		/// pone in default le proprietà di Sezione Verifica SolaioAcciaio
		/// </summary>
		public override void setDefault()
		{
	  		base.setDefault();
		}

		/// <summary>
		/// inizializza le proprietà di Sezione Verifica SolaioAcciaio
		/// </summary>
		public override void init()
		{
	   		base.init();
		}

		/// <summary>
		///  nome dell'oggetto
		/// </summary>
		public override string objectName()
		{
			return "SezioneVerificaSolaioAcciaioSLU";
		}

		/// <summary>
		///  nome del gruppo di oggetti
		/// </summary>
		public override string objectListName()
		{
			return "SezioniVerificaSolaiAcciaioSLU";
		}

		/// <summary>
		/// tipo di dato
		/// </summary>
		public override int csiType()
		{
			return 630;
		}

		/// <summary>
		/// indice dell'icona
		/// </summary>
		public override int getIcon(int mode)
		{
			return 1103;
		}

		/// <summary>
		/// tipo di dato del genitore
		/// </summary>
		public override int csiParent()
		{
			return 595;
		}

		/// <summary>
		/// proprietà di relazione con il genitore
		/// </summary>
		public override string[] csiParentRelation()
		{
			// The link to the parent is made by matching this object's Sezione to the parent's
			// Nome.
			return new string[] {"Sezione","Nome"};
		}

		/// <summary>
		/// Ottiene la sezione di verifica
		/// </summary>
		public csiSezioneSolaioAcciaio getSezione()
		{
			// The section is looked up by the name in Sezione. If none matches, the current
			// section object is used instead.
			csiSezioneSolaioAcciaio sez = (csiSezioneSolaioAcciaio) component.getObject(595,"Nome",Sezione);
			if (!object.Equals(sez,null)) return sez;
			return (csiSezioneSolaioAcciaio) component.getCurrentObject2(595);
		}
		/// <summary>
		/// Ritorna il progetto
		/// </summary>
		public csiProgettoSolaioAcciaio getProgetto()
		{
			return (csiProgettoSolaioAcciaio) component.getObject(3250,1);
		}
		/// <summary>
		/// effettua la verifica in un punto opportunamente definito
		/// </summary>
		/// <param name="solaio">il solaio da verificare</param>
		/// <param name="t">Punto da esaminare nel tratto specificato (t=-1 sull'appoggi di destra),(t=-2 sull'appoggi di destra)</param>
		/// <param name="x">Ascissa locale di tratto del punto da verificare</param>
		public void fill(SolaioInAcciaio solaio,int t, double x)
		{
			csiSezioneSolaioAcciaio sezione = getSezione();
			// With no section or no profile the method returns without writing anything, so values
			// from an earlier call remain.
			if (sezione==null) return;
			csiTipologia profilato = component.getTipologia(sezione.Profilato,false);
			if (profilato==null) return;
			// Only the first material safety factor of the section is used.
			double	gm = sezione.getGammaMatSLU()[0];
			double	Wc_min = profilato.getParameter("Wply");
			double	A = profilato.getParameter("Avz");

			// A null result also leaves every stored variable unchanged.
			verStruct ver = solaio.getVerificaSLU(t,x);
			if (!object.Equals(ver,null))
			{
				setVar("Tratto",t);
				setVar("x",Math.Round(x,2));
				setVar("Base",Math.Round(((sezStructProfilato)ver.sez).profilato.getb(),2));
				setVar("H",Math.Round(((sezStructProfilato)ver.sez).profilato.geth(),2));
				setVar("Q",Math.Round(solaio.getQ(t),2));
				setVar("M",Math.Round(ver.My,2));	  	//kNm
				setVar("T",Math.Round(ver.T,2));
				// With Wc_min at 100, fyk at 235 and gm at 1.05 this gives
				// 100*1000*235/1.05/1000000 = 22.38 kNm. The resistances are stored unrounded,
				// unlike M and T.
				setVar("Mrd",(Wc_min*1000*sezione.fyk/gm)/(1000000.0));	 //knm
				// With A at 10, fyk at 235 and gm at 1.05 this gives 10*23500/(1.05*1.732)/1000 =
				// 129.2. The divisor Math.Sqrt(3) turns the yield strength into a shear strength.
				setVar("Vrd",(A*(sezione.fyk*100.0)/(gm*Math.Sqrt(3.0)))/1000.0);
				string ver_ = "";
				// M, T, Mrd and Vrd are read back through their getters, so every setVar above
				// must run before these comparisons.
				if (M>Mrd ) ver_ += "M>Mrd";
				// When both checks fail the text is "M>Mrd T>Trd". When only shear fails it starts
				// with a space.
				if (T>Vrd ) ver_ += " T>Trd";
				// An empty result means neither check failed.
				if (ver_.Equals("")) ver_= "sezione verificata";
				setVar("Verifica",ver_);
			}
		}
		/// <summary>
		/// Disegna Sez.  Verifica SolaioAcciaio
		/// </summary>
		/// <param name="mode">modo di visualizzazione</param>
		public override void draw(csiDrawMode mode)
		{
			csiObject currObject=component.getDrawObject(mode.view);
			mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			// The name of the layer that was active is kept so it can be restored at the end.
			string	Last_Layer = mode.view.changeLayer(getLayerName(mode));
			if (mode.drawmode==0)
			{
				mode.view.setLink(csiType(),ID);
				mode.view.setTooltip("X="+x.ToString("0.##"));
				// In mode 0 the marker is placed at x as stored. Mode 2 multiplies x by 100, so
				// the two modes draw on different scales.
				mode.cadView().addCircle(x,0.0,1.0);
			}
			else if (mode.drawmode==1)
			{}
			else if (mode.drawmode==2 && mode.bShowChildreen)
			{
				mode.view.setLink(csiType(),ID);
				mode.view.setTooltip("X="+ExtStrings.ToString(x,2)+" M="+ExtStrings.ToString(M,2)+" T="+ExtStrings.ToString(T,2));
				mode.cadView().addCircle(x*100.0,0.0,1.0);
			}
			// The previous layer is restored so that later drawing does not land on this object's
			// layer.
			mode.view.changeLayer(Last_Layer);
		}
		/// <summary>
		/// Nome di collegamento alla Sez.di Verifica definita in Sezioni (default alla sezione corrente)
		/// </summary>
		[Browsable(false)]
		[Description("Sezione")]
		[Position(1,-1)]
		[RefKey(2, "Sezione.Nome")]
		public string Sezione
		{
			get {return getVarS("Sezione");}
		}
		/// <summary>
		/// tratto
		/// </summary>
		[SdMAttribute(uSdM.m,uSdM.inch)]
		[Description("Tratto")]
		[Category(catPosizione)]
		public int Tratto
		{
			get {return getVarI("Tratto");}
		}
		/// <summary>
		/// Ascissa parziale del tratto
		/// </summary>
		[SdMAttribute(uSdM.m,uSdM.inch)]
		[Description("Ascissa parziale del tratto")]
		[Category(catPosizione)]
		public double x
		{
			get {return getVarD("x");}
		}
		/// <summary>
		/// Base della sezione 
		/// </summary>
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		[Description("Base della sezione di verifica")]
		[Category(catSezione)]
		public double Base
		{
			get {return getVarD("Base");}
		}
		/// <summary>
		/// Altezza totale
		/// </summary>
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		[Description("Altezza totale della sezione di verifica")]
		[Category(catSezione)]
		public double H
		{
			get {return getVarD("H");}
		}
		/// <summary>
		/// Carico distribuito
		/// </summary>
		[SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
		[Description("Carico distribuito")]
		[Category(catCarichi)]
		public double Q
		{
			get {return getVarD("Q");}
		}
		/// <summary>
		/// Momento flettente di calcolo
		/// </summary>
		[SdMAttribute(uSdM.kNm,uSdM.kNm)]
		[Description("Momento flettente del calcolo elastico")]
		[Category(catSollecitazioni)]
		public double M
		{
			get {return getVarD("M");}
		}
		/// <summary>
		/// Taglio di calcolo
		/// </summary>
		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[Description("Taglio di calcolo elastico")]
		[Category(catSollecitazioni)]
		public double T
		{
			get {return getVarD("T");}
		}
		/// <summary>
		/// Momento resistente
		/// </summary>
		[SdMAttribute(uSdM.N_mmq,uSdM.N_mmq)]
		[DisplayName("Mrd")]
		[Description("Resistenza di calcolo a flessione")]
		[Category(catResistenza)]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double Mrd
		{
			get {return getVarD("Mrd");}
		}
		/// <summary>
		/// Taglio resistente
		/// </summary>
		[SdMAttribute(uSdM.N_mmq,uSdM.N_mmq)]
		[DisplayName("Vrd")]
		[Description("Resistenza di calcolo a taglio")]
		[Category(catResistenza)]
		[TypeConverterAttribute (typeof (edsLibraryDoubleConverter))]
		public double Vrd
		{
			get {return getVarD("Vrd");}
		}
		/// <summary>
		/// Rapporto di sicurezza
		/// </summary>
		[Description("Verifica sigma<=fmt tau<=fvd")]
		[Category(catVerifica)]
		public string Verifica
		{
			get {return getVarS("Verifica");}
		}
	}
}
