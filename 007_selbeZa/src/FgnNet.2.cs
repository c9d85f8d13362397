/*
 * Models a gravity sewer network of nodes (Picchetto), reaches (Tratto), hydraulic sections,
 * pumping stations and detention tanks, and sizes or checks each reach for rain and wastewater
 * flow. Callers add sections, nodes and reaches, choose a rain law and a method, and then call
 * Calculate. Calculate builds a flattened matrix recording which reaches lie upstream of which,
 * checks that the network does not branch downstream, and computes reaches in order of how many
 * reaches feed them. It then evaluates every pump. Per-reach work passes through shared private
 * fields: getMonte fills the F-prefixed upstream totals, and calcolaTratto or getDatiTratto read
 * them. Any failure goes through setError, which logs the message and throws, so no caller
 * continues after it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
/// <summary>
/// Holds the whole network state plus the scratch fields used while one reach is being calculated,
/// so an instance is not meant to run two calculations at once.
/// </summary>
public class FgnNet
{
	// costanti
	public const String MetodiDiretti = "Invaso-K;Invaso-Iannelli";
	public const String MetodiEstesi = "Invaso;Corrivazione;Invaso-K;Invaso-Iannelli";	
	public const String Formule = "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter";	
	public const String FormuleK = "Desbordes;Ciaponi e Papiri";	
	// insieme formule
	public static string[] _ListofMetodiDiretti = new String[] { "Invaso-K", "Invaso-Iannelli" };
	/// <summary>
	/// Has one entry more than MetodiEstesi, "Solo verifica".
	/// </summary>
	public static string[] _ListofMetodiEstesi = new String[] { "Invaso", "Corrivazione", "Invaso-K", "Invaso-Iannelli", "Solo verifica" };
	/// <summary>
	/// Overflow kinds. AddScaricatoreTratto stores the position returned by ExtStrings.indexOf
	/// unchanged in tipoScar, and Calculate counts a reach as an overflow whenever that value is
	/// above zero, so the order of this array must match the TipoScar values.
	/// </summary>
	public static string[] _ListofQScar = new String[] { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };
	
	/// <summary>
	/// setTipo subtracts one from the ExtStrings.indexOf result and stores it in TipoFognatura,
	/// which Calculate then uses directly as an index into this array.
	/// </summary>
	public static string[] _ListofTipo = new String[] { "mista", "bianca", "nera" };
	public static string[] _ListofAmbito = new String[] { "condominiale", "lottizzazione", "comparto", "urbano", "intercomunale" };
	/// <summary>
	/// getDefaultScabrezza, getTipoFormula and checkScabrezza pick a formula by its position in
	/// this array, so reordering it changes their results.
	/// </summary>
	public static string[] _ListofFormula = new String[] { "Gauckler-Strickler", "Manning-Strickler", "Chezy-Bazin", "Chezy-Kutter" };
	public static string[] _ListofFormulaK = new String[] { "Desbordes", "Ciaponi e Papiri" };

	/// <summary>
	/// Last error recorded by setError just before it throws, so a caller that catches the
	/// exception can read the code, the object name and the message here.
	/// </summary>
	public class errInfo {
		public Err errno = Err.None;
		public string msg = "";
		public string objName = "";
		public errInfo() { }
	}
    /// <summary>
    /// Network node identified by Nome. AddNodo merges nodes whose x and y fall within 0.01 of each
    /// other.
    /// </summary>
    public class Picchetto
    {
		
		public String Nome;
		public double x;
		public double y;
		public double z;
		public double zfp;
		public double hp;
		
		public Picchetto(String Nome, double x, double y, double z) {
			this.Nome = Nome;
			this.x = x;
			this.y = y;
			this.z = z;
		}
    }
	/// <summary>
	/// Sewer reach that carries flow from node Pic1 to node Pic2. It holds the design inputs and
	/// the results written by calcolaTratto and getDatiTratto.
	/// </summary>
	public class Tratto
	{
		public String Nome;
		public String Pic1;
		public String Pic2;
		public double Pend;
		public String Sezione;
		public double L;
		public double Qmonte;
		public double Ac;
		public double Phi;
		public double Wp;
		public double tr;
		public double Kp;
		public double Qn;
		public double tc;
		public double Kinvaso;
		public double QuantitaScar;
		public double SumQn;
		public double SumQnp;
		public double hScavo;
		public double hScavo2;
		public int flagLegPio;
		public double Triemp;
		
		public double intensita;
		public double a;
		public double n;
		public double SumWo;
		public double SumAc;
		public double AvgPhi;
		public double Wo;
		public double u;
		public double sigma;
		public String linkName;
		public int tipoScar = 0;
		public double Qtotscar = 0;
		public String Scaricatore = "";
		public double QpI;
		public double SumQpI;
		public double Qsoll;
		public double Qvasca;
		public double SumQsoll;
		public double SumQvasca;
		/// <summary>
		/// Four flow slots shared by Q, h, V and Gr: 0 is the total, 1 the rain flow, 2 the peak
		/// wastewater flow, 3 the mean wastewater flow.
		/// </summary>
		public double[] Q = new double[4];
		public double[] h = new double[4];
		public double[] V = new double[4];
		public double[] Gr = new double[4];
		public double zini = 0;
		public double zend = 0;
		/// <summary>
		/// Set for every reach at once by setCalcTratto.
		/// </summary>
		public bool bCalc = false;
		/// <summary>
		/// Marks inflow reaches made by AddTrattoImmissione. calcolaTratto skips the zero-slope
		/// check and the section hydraulics for them.
		/// </summary>
		public bool bImmissione = false;
		
		/// <summary>
		/// The given flow goes into Q[0] as a starting value; calcolaTratto later replaces Q[0]
		/// with the computed total.
		/// </summary>
		public Tratto(string Nome, string Pic1, string Pic2, double L, double Q) {
			this.Nome = Nome;
			this.Pic1 = Pic1;
			this.Pic2 = Pic2;
			this.L = L;
			this.Q[0] = Q;
			u = 0;
		}
	}
	/// <summary>
	/// Polyline point of a reach, linked by reach name; getVerticiTratto collects the points in the
	/// order they were added.
	/// </summary>
	public class Vertice
	{
		public string link;
		public point3D pt;
		public Vertice(string link,point3D pt) {
			this.link = link;
			this.pt = pt;
		}
	}
	/// <summary>
	/// Pumping station placed at node Pic. Curva holds the pump curve as semicolon-separated
	/// flow;head values.
	/// </summary>
	public class Sollevamento
	{
		public String Nome;
		public String Pic;
		public String Curva;
		public double L;
		public double D;
		public double eps;
		public double k;
		public int bVisCondotta;
		public double Hmonte;
		public double Hvalle;
		public double Hpompa;
		public double DYd;
		public double DYc;
		public double DY;
		public double Hvalle2;
		public double Zvalle;
		public int Verif;
		public double Qsoll;
		public double zfpCond;
		public double pendCond;
		
		public Sollevamento(String Nome, String Pic, double L, double D, double eps, double k)
		{
			this.Nome = Nome;
			this.Pic = Pic;
			this.L = L;
			this.D = D;
			this.eps = eps;
			this.k = k;
		}
		
		public point2D[] getCurva() {
			List<point2D> ret = new List<point2D>();
			String[] split = Curva.Split(';');
			int j = 0;
			for (int i = 1; i <= split.Length; i++) {
				if (i % 2 == 0)
					j++;
				else
					ret.Add(new point2D(Convert.ToDouble(split[i - 1]), Convert.ToDouble(split[i])));
			}
			return ret.ToArray();
		}
		
		/// <summary>
		/// Returns the largest flow on the curve, or 0 when no point has a positive flow; getMonte
		/// divides the result by 1000 to get the reach's Qsoll.
		/// </summary>
		public double getQSoll() {
			double ret = 0;
			point2D[] pts = getCurva();
			if (pts != null) {
				foreach (point2D pt in pts)
					if (pt.x>ret) ret = pt.x;
			}
			return ret;
		}
	}
	/// <summary>
	/// Detention tank at node Pic with a fixed outflow Qscarico; getMonte adds that outflow,
	/// divided by 1000, to the reach leaving the tank node.
	/// </summary>
	public class VascaLaminazione
	{
		public String Nome;
		public String Pic;
		public double Volume;
		public double Qscarico;
		
		public VascaLaminazione(String Nome, String Pic, double Volume, double Qscarico)
		{
			this.Nome = Nome;
			this.Pic = Pic;
			this.Volume = Volume;
			this.Qscarico = Qscarico;
		}
		
		public double getQScar() {
			return Qscarico;
		}
	}



#region Private Fields

    private bool FFlagPuppini = false;
    private bool FFlagFantoli = false;
    private bool bFlagGerarchia;
    private bool FFlagDebug;
    private bool FFlagRecapito;
    private bool FFlagControllo;
    private bool FFlagLReali;
    private bool FShowResult;
    /// <summary>
    /// False during the first pass of Calculate and true during the second, when overflows are
    /// taken into account; getMonte and calcolaTratto branch on it.
    /// </summary>
    private bool FlagCalcolaConScaricatori;
    private int status;
    public int formulaK;
    /// <summary>
    /// Holds an mc value; calcolaTratto switches on it.
    /// </summary>
    public int metodo = (int)mc.Invaso;
    public int TipoFognatura = 0;
    public bool bIsCalc = false;
    /// <summary>
    /// Iteration cap shared by the fixed-point loops in calcolaTratto and by BisezioneEps.
    /// </summary>
    private const int MAXITE = 200;

    public List<Tratto> Tratti;
    public List<Picchetto> Picchetti;
    public List<Sollevamento> Sollevamenti;
    public List<VascaLaminazione> Vasche;
    public List<sezIdr> Sezioni;
    public List<String> Gerarchia;

    /// <summary>
    /// Flattened Count×Count matrix, stored row by row. A nonzero entry (c,i) means reach i lies
    /// upstream of reach c, and every diagonal entry is 1.
    /// </summary>
    private byte[] Incidenza;
    /// <summary>
    /// Scratch buffer holding the downstream path traced from one head reach in makeMatrix.
    /// </summary>
    private int[] Percorsi;
    private int NScaricatori;
    /// <summary>
    /// 0-based indices of the reaches that carry an overflow, filled by Calculate, and the share of
    /// rain flow each one diverts, filled by getMonte; both hold at most 100 entries.
    /// </summary>
    private int[] trattiScar = new int[100];
    private double[] trattiScarPerc = new double[100];

    /// <summary>
    /// Current reach as set by getDatiTratto and by the scans in Calculate.
    /// </summary>
    private Tratto tratto;
    private double FQmax;

    private int nCiclo = 0;

    /// <summary>
    /// Pump being evaluated by Calculate; getQsoll, calcolaPerdite, FindPeloLiberoMonteSoll and
    /// getHvalle2 read it in place of taking a parameter.
    /// </summary>
    private Sollevamento soll;
    /// <summary>
    /// Last pump or tank matched by IsSollevamento(String) or IsVascaLaminazione(String).
    /// </summary>
    private Sollevamento sollSel;
    private VascaLaminazione vasca;
    private VascaLaminazione vascaSel;
    private Picchetto pic;

    private String FMetodo;
    /// <summary>
    /// Upstream totals for the current reach, reset and refilled by each getMonte call.
    /// </summary>
    private double FAvgPhi;
    private double FSumWo;
    private double FSumAc;
    private double FSumWpAc;
    private double FSumPhiAc;
    private double FTcMonte;
    private double FU;
    private double FSumQp;
    private double FSumL;
    private double FSumQpI;
    private double FSumQn;
    private double FSumQnp;
    private double FVmin = 0;
    private double FVmax = 0;
    private double FGrmin = 0;
    private double FGrmax = 0;
    private double FSumQsoll;
    private double FSumQvasca;

    private double FCotecchia;
    private double FQSezMax;
    private double FSumJAc;
    private double FSumJL;

    /// <summary>
    /// When FFlagRecapito is set, Calculate computes only the reaches upstream of this node.
    /// </summary>
    private String Recapito = "";
    private String FTratto;
    private String FSezName;
    private String FPic1;
    private String FPic2;

    private int curTratto;
    /// <summary>
    /// Copies of the current reach's inputs made by getDatiTratto.
    /// </summary>
    private double L;
    private double Pend;
    private double Ac;
    private double Phi;
    private double Wp;
    private double Tr;
    private double Kp;
    private double Qn;
    private double QpI;
    private double Qsoll;
    private double Qvasca;
    private double Perc;

    private int tipoScar;
    private double Qpioggia;
    private double Qscaricata;
    private sezIdr sezidr;

    /// <summary>
    /// Number of tokens in the pump curve string, which is twice the number of points; QPompa and
    /// HPompa have room for 50 points.
    /// </summary>
    private int NPuntiPompa;
    private double[] QPompa = new double[50];
    private double[] HPompa = new double[50];

    private double FIntensita;

    /// <summary>
    /// Relative tolerance that ends the Wo and tp iterations in calcolaTratto.
    /// </summary>
    private double FPrecisione = 0.01;

	public List<string> log;
	public errInfo err;
	public List<Vertice> vertici;

    public bool bLogActive = true;
	/// <summary>
	/// Indexed by flag minus one in addLog(String, int); with the default one-element array only
	/// flag 1 is valid.
	/// </summary>
	public bool[] logFlags = new bool[] {true};
    #endregion

	public FgnNet() {
		init(false);
	}
	public FgnNet(bool bLog) {
		init(bLog);
	}
	/// <summary>
	/// Replaces every list with an empty one and sets logging. It does not reset the method, the
	/// rain law, the limits or the hierarchy.
	/// </summary>
	public void init(bool bLog) {
		Picchetti = new List<Picchetto>();
		Tratti = new List<Tratto>();
		Sollevamenti = new List<Sollevamento>();
		Vasche = new List<VascaLaminazione>();
		Sezioni = new List<sezIdr>();
        this.log = new List<string>();
        bLogActive = bLog;
		err = new errInfo();
		vertici = new List<Vertice>();
	}
	// ERRORI

	void setError(Err errno) {
		err.errno = errno;
		setError(errno);
	}
	/// <summary>
	/// Error codes. Many calls pass Err.X.ToString() as the message, so the enum member name
	/// becomes the text that is logged and thrown.
	/// </summary>
	public enum Err {
		None = 0,
		Internal,
		FileOpen,
		FileCreate,
		OutOfMemory,
		Demo,
		InternalSezIdr = 100,
		GerarchiaInsufficiente,
		SezInsuffQPioggia,
		SezInsuffQmax,
		SezioneSconosciuta,
		BiforcateStructure,
		CircularStructure,
		NonConverge,
		DataRecap,
		PendZero,
		Qmax,
		Vmax,
		Vmin,
		Grmax,
		Grmin,
		IannelliWpZero,
		UnknownMethod,
		PioggiaA,
		PioggiaN,
		Cotecchia,
		FlagPuppini,
		FlagFantoli,
		FlagGerarchia,
		Velocita,
		GradoRiempimento,
		xPic,
		Err_yPic,
		Err_zPic,
		UnknownPic,
		LenTratto,
		PendTratto,
		AreaColanteTratto,
		PhiTratto,
		PiccoliInvasiTratto,
		TempoRuscellTratto,
		CoeffPuntaTratto,
		QnTratto,
		Err_AngoloDirezioneTratto,
		MaxSezioni,
		AltezzaCaratt,
		Formula,
		ScabrezzaGS,
		ScabrezzaCB_CK,
		ScabrezzaMS,
		Base,
		PendFondo,
		Scarpa,
		TipoFondello,
		RaggioFondello,
		PicDuplicate,
		TrattoDuplicate,
		SezDuplicate,
		DeletePicLinked,
		MaxPicchettiSmall,
		MaxPicchettiMedium,
		MaxPicchettiLarge,
		UserBreak,
		DuplicateSezGer,
		GerSezNotFound,
		GerSezNotFound2,
		DeleteSezioneLinked,
		DeleteScaricatoreLinked,
		EntryIannelli,
		EntryCotecchia,
		EntryFlagGerarchia,
		EntryFlagControllo,
		EntryFlagLunghezze,
		LimitsParameter,
		Scaricatori,
		LimitsFree,
		intensita,
		SollDuplicate,
		DeletePicLinkedSoll,
		SollsuPicDuplicate,
		SollsuPicCapofogna,
		FileNoVersioneSupportata,
		NoSollConScar,
		NoScarConSoll,
		DuplicateNomeSupCategoria,
		NoDeleteSupCategoria,
		DuplicateNomeCategoria,
		NoDeleteCategoria,
		DuplicateNomeSubCategoria,
		NoDeleteSubCategoria,
		DuplicateNomeProfilo,
		NoTrattiFiltroGruppi,
		DeleteProfiloLinked,
		DuplicateNomeTipoPozzetto,
		NoDeleteTipoPozzetto,
		UnknownPozzetto,
	}

	private enum TipoStatus {
		Calc = 0,
		Vmin = 1,
		Vmax = 2,
		Grmin = 3,
		Grmax = 4,
		Scar = 5,
		Imms = 6,
	}

	/// <summary>
	/// Numeric method codes stored in metodo; the IUHInvaso case in calcolaTratto breaks without
	/// computing any flow.
	/// </summary>
	private enum mc {
		Invaso = 0,
		Corrivazione = 1,
		Iannelli = 2,
		IUHInvaso = 3,
		InvasoK = 4,
	}

	/// <summary>
	/// Clears errno, logs the message and throws. Every check that calls it relies on the throw and
	/// has no else branch.
	/// </summary>
	public void setError(String msg) {
		err.errno = Err.None;
		err.msg = msg;
		addLog("ERRORE: " + msg);
		throw new Exception(msg);
	}
	/// <summary>
	/// Same as the overload above, but records the error code and the name of the reach or object
	/// involved.
	/// </summary>
	public void setError(Err errno, String objName, String msg) {
		err.errno = errno;
		err.objName = objName;
		err.msg = msg;
		addLog("ERRORE: " + msg);
		throw new Exception(msg);
	}
	// addLog

	void addLog(String msg)
	{
        if (bLogActive)
            log.Add(msg);
	}
	/// <summary>
	/// Logs only when logging is on and the 1-based flag is enabled in logFlags.
	/// </summary>
	void addLog(String msg, int flag) {
		if (bLogActive && logFlags[flag - 1])
			log.Add(msg);
	}

	/// <summary>
	/// Writes the log lines with File.WriteAllLines, which replaces any existing file; nothing is
	/// written when logging is off.
	/// </summary>
	public void saveLog(String filename) {
        if (bLogActive)
            File.WriteAllLines(filename, log.ToArray());
	}

	public void setTipo(String desc) {
		TipoFognatura = ExtStrings.indexOf(desc, _ListofTipo) - 1;
	}
	public void setPuppini(bool flag) {
		FFlagPuppini = flag;
	}
	public void setFantoli(bool flag) {
		FFlagFantoli = flag;
	}
	public void setPrecisione(double prec) {
		FPrecisione = prec;
	}

	/// <summary>
	/// Turns on section upsizing. The order of the list is the order NextSezione follows when a
	/// section is too small.
	/// </summary>
	public void setGerarchia(String[] _list) {
		bFlagGerarchia = true;
		Gerarchia = new List<String>(_list);
	}
	// limitazioni
	public void setLimitiV(double Vmin, double Vmax) {
		FVmin = Vmin;
		FVmax = Vmax;
	}
	public void setLimitiGr(double Grmin, double Grmax) {
		FGrmin = Grmin;
		FGrmax = Grmax;
	}

	//metodi di calcolo
	public void setMetodoIannelli(double cotecchia) {
		FMetodo = "IANNELLI";
		metodo = (int)mc.Iannelli;
		FCotecchia = cotecchia;
	}
	/// <summary>
	/// Mode 1 sets formulaK to 0 and mode 2 sets it to 1; any other mode leaves formulaK as it was.
	/// </summary>
	public void setMetodoInvasoK(int mode) {
		FMetodo = "InvasoK";
		metodo = (int)mc.InvasoK;
		if (mode == 1) formulaK = 0; else if (mode == 2) formulaK = 1;
	}
	public void setMetodoInvaso() {
		FMetodo = "Invaso";
		metodo = (int)mc.Invaso;
	}
	public void setMetodoCorrivazione() {
		FMetodo = "Corrivazione";
		metodo = (int)mc.Corrivazione;

	}
	/// <summary>
	/// Coefficient a is divided by 1000 before it is passed to LegPio.
	/// </summary>
	public void setLeggePioggiaMonomia1(double a, double n) {
		LegPio.setLeggePioggia(LegPio.tLegPio.monomia1, a / 1000, n);
	}
	public void setLeggePioggiaMonomia2(double a, double n, double To, double a1, double n1) {
		// To is divided by 60 and then rounded by Convert.ToInt16, which rounds halves to even: 90
		// gives 2, and 150 also gives 2.
		LegPio.setLeggePioggia(LegPio.tLegPio.monomia2, a / 1000, n, (int)Convert.ToInt16(To / 60), a1 / 1000, n1);
	}
	public void setLeggePioggiaVAPI(String compartimento, String parameters) {
		LegPio.setLeggePioggia(LegPio.tLegPio.vapi, LegPio.getTipoVAPI(compartimento), parameters);
	}
	public void setLeggePioggia3Parametri(double a, double b, double m) {
		LegPio.setLeggePioggia(LegPio.tLegPio.treParams, a / 1000, b, m);
	}

	/// <summary>
	/// Calculate overwrites both values by recounting the overflow reaches, so this setting only
	/// affects getMonte calls made outside Calculate.
	/// </summary>
	public void setScaricatori(int N) {
		NScaricatori = N;
		FlagCalcolaConScaricatori = (N > 0);
	}
	public void setCalcTratto(bool bStatus) {
		foreach (Tratto t in Tratti)
			t.bCalc = bStatus;
	}

	// coefficienti di punta e di minimo
	public static double getCp(double ab) {
		return getCp(1000, 5, 1d / 6d, ab);
	}
	/// <summary>
	/// Minimum coefficient built the same way: for ab = 64000 it returns 0.2·2 = 0.4.
	/// </summary>
	public static double getCm(double ab) {
		return getCm(1000, 0.2, 1d / 6d, ab);
	}
	/// <summary>
	/// Below abo the base coefficient is returned; from abo up it falls with the ratio raised to
	/// exp.
	/// </summary>
	public static double getCp(double abo, double Cpo, double exp, double ab) {
		if (ab < abo)
			return Cpo;
		else
			return Cpo / Math.Pow(ab / abo, exp);
	}
	public static double getCm(double abo, double Cmo, double exp, double ab) {
		if (ab < abo)
			return Cmo;
		else
			return Cmo * Math.Pow(ab / abo, exp);
	}

	// scabrezza
	public static double getDefaultScabrezza(String Formula) {
		if (Formula.Equals(_ListofFormula[0]))
			return 70;
		else if (Formula.Equals(_ListofFormula[1]))
			return 1d / 70d;
		else if (Formula.Equals(_ListofFormula[2]))
			return 0.01;
		else if (Formula.Equals(_ListofFormula[3]))
			return 0.01;
		else
			return 0;
	}
	/// <summary>
	/// An unknown formula name falls back to Gauckler-Strickler.
	/// </summary>
	public static sezIdr.TipoFormulaPL getTipoFormula(String formula) {
		if (formula.Equals(_ListofFormula[0]))
			return sezIdr.TipoFormulaPL.GS;
		else if (formula.Equals(_ListofFormula[1]))
			return sezIdr.TipoFormulaPL.MS;
		else if (formula.Equals(_ListofFormula[2]))
			return sezIdr.TipoFormulaPL.CB;
		else if (formula.Equals(_ListofFormula[3]))
			return sezIdr.TipoFormulaPL.CK;
		else
			return sezIdr.TipoFormulaPL.GS;
	}
	/// <summary>
	/// Returns an empty string when K is inside the range for the formula or when the formula is
	/// unknown; otherwise it returns a message. The bounds test itself is done by
	/// zenlelixRange.inRange on the range text.
	/// </summary>
	public static String checkScabrezza(String formula, double K) {
		String range = null;
		if (formula.Equals(_ListofFormula[0]))
			range = "[10;200]";
		else if (formula.Equals(_ListofFormula[1]))
			range = "[0.005;0.1]";
		else if (formula.Equals(_ListofFormula[2]))
			range = "[0.01;3]";
		else if (formula.Equals(_ListofFormula[3]))
			range = "[0.01;3]";
		if (range != null && !range.Equals("") && !zenlelixRange.inRange(range, K))
			return "Range non valido: " + K.ToString() + " non è incluso in: " + range;
		return "";
	}
		

	/// <summary>
	/// A node within 0.01 in both x and y of an existing one, whatever its z, is treated as the
	/// same node. The existing node is returned with its own name, so the Nome passed in is then
	/// dropped.
	/// </summary>
	public Picchetto AddNodo(String Nome, double x, double y, double z) {
		Picchetto pic = findPicchetto2(x, y, z);
		if (object.Equals(pic, null)) {
			pic = new Picchetto(Nome, x, y, z);
			Picchetti.Add(pic);
		}
		return pic;
	}
	/// <summary>
	/// Qn is stored both as Qn and, through the constructor, as the starting Q[0]; calcolaTratto
	/// later overwrites Q[0].
	/// </summary>
	public Tratto AddTratto(String Nome, String Pic1, String Pic2, String Sez, double Pend, double L, double Ac, 
		double Phi, double Wp, double Tr, double Kp, double Qn) {
		Tratto tr = new Tratto(Nome, Pic1, Pic2, L, Qn);
		tr.Sezione = Sez;
		tr.Pend = Pend;
		tr.Ac = Ac;
		tr.Phi = Phi;
		tr.Wp = Wp;
		tr.tr = Tr;
		tr.Kp = Kp;
		tr.Qn = Qn;
		Tratti.Add(tr);
		addLog("addTratto: "+ Nome + "(" + Pic1 + "-" + Pic2 + ") L:" + L.ToString("0.##") + " Sez:" + Sez + " J:" + Pend.ToString("0.##") + " Ac:" + Ac.ToString("0.##") +  
			" Phi:" + Phi.ToString("0.##"));
		return tr;
	}
	/// <summary>
	/// Inflow reach with length 0 and no section. Its Tc becomes tc, which GetTrOrTcMax reads for
	/// the reach leaving node Pic2.
	/// </summary>
	public Tratto AddTrattoImmissione(String Nome, String Pic1, String Pic2,  double Ac, double Phi, double Tc) {
		Tratto tr = new Tratto(Nome, Pic1, Pic2, 0, 0);
		tr.Ac = Ac;
		tr.Phi = Phi;
		tr.tc = Tc;
		tr.bImmissione = true;
		Tratti.Add(tr);
		addLog("addTrattoImmissione: "+ Nome + "(" + Pic1 + "-" + Pic2 + ") SumAc:" + Ac.ToString("0.##") + " AvgPhi:" + Phi.ToString("0.##")  + " Tc:" + Tc.ToString("0.##"));
		return tr;
	}
	/// <summary>
	/// Inflow reach given as a flow, stored in the rain slot Q[1].
	/// </summary>
	public Tratto AddTrattoImmissione(String Nome, String Pic1, String Pic2, double Q) {
		Tratto tr = new Tratto(Nome, Pic1, Pic2, 0, 0);
		tr.Q[1] = Q;
		tr.bImmissione = true;
		Tratti.Add(tr);
		addLog("addTrattoImmissione: "+ Nome + "(" + Pic1 + "-" + Pic2 + ") Qp:" + Q.ToString("0.##"));
		return tr;
	}

	public Sollevamento AddSollevamento(String Nome, String Pic, double L, double D, double eps, double k) {
		Sollevamento so = new Sollevamento(Nome, Pic, L, D, eps, k);
		Sollevamenti.Add(so);
		return so;
	}

	public VascaLaminazione AddVascaLaminazione(String Nome, String Pic, double Volume, double Qscarico) {
		VascaLaminazione vasca = new VascaLaminazione(Nome, Pic, Volume, Qscarico);
		Vasche.Add(vasca);
		return vasca;
	}

	public void AddVerticeTratto(String NomeTratto, point3D pt) {
		vertici.Add(new Vertice(NomeTratto, pt));
	}

	/// <summary>
	/// Does nothing when no reach has the given name. The overflow text is turned into tipoScar
	/// through _ListofQScar.
	/// </summary>
	public void AddScaricatoreTratto(String NomeScaricatore, String nomeTratto, String QScar, double value) {
		int ind = findTratto(nomeTratto);
		if (ind != -1) {
			Tratti[ind].Scaricatore = NomeScaricatore;
			Tratti[ind].tipoScar = ExtStrings.indexOf(QScar, FgnNet._ListofQScar);
			Tratti[ind].QuantitaScar = value;
		}
	}

	/// <summary>
	/// Each AddSezione method resolves the formula name with sezIdr.getFormulaPL and appends the
	/// section; getSezione later finds sections by name, returning the first match.
	/// </summary>
	public void AddSezioneCirc(String Nome, double D, String formula, double S) {
		Sezioni.Add(new sezCirc(Nome, D, sezIdr.getFormulaPL(formula), S));
		addLog("addSezCirc: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
	}
	public void AddSezioneOvoid(String Nome, double D, String formula, double S) {
		Sezioni.Add(new sezOvoid(Nome, D, sezIdr.getFormulaPL(formula), S));
		addLog("addSezOvoid: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
	}
	public void AddSezioneSwiss(String Nome, double D, String formula, double S) {
		Sezioni.Add(new sezSwiss(Nome, D, sezIdr.getFormulaPL(formula), S));
		addLog("addSezSwiss: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
	}
	public void AddSezioneRibas(String Nome, double D, String formula, double S) {
		Sezioni.Add(new sezRibas(Nome, D, sezIdr.getFormulaPL(formula), S));
		addLog("addSezRibas: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
	}
	public void AddSezioneScat(String Nome, int tiposcat, double B, double H, double PendFondo, double Fondello, String formula, double S, double S2) {
		Sezioni.Add(new sezScat(Nome, tiposcat, B, H, PendFondo, Fondello, sezIdr.getFormulaPL(formula), S, S2));
		addLog("addSezScat: " + Nome + " tipo:" + tiposcat.ToString() + " B[cm]:" + B.ToString("0.##") + " H[cm]:" + H.ToString("0.##") + " PendFondo[%]:" +  
			PendFondo.ToString("0.##") + " Formula:" + formula + " K:(" + S.ToString("0.##") + "," + S2.ToString("0.##"));
	}
	public void AddSezioneRett(String Nome, double B, double H, double PendFondo, String formula, double S) {
		Sezioni.Add(new sezRett(Nome, B, H, PendFondo, sezIdr.getFormulaPL(formula), S));
		addLog("addSezRett: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " PendFondo:" + PendFondo.ToString("0.##") + " Formula:" + formula + " K: " + S.ToString("0.##"));
	}
	public void AddSezioneTrap(String Nome, double B, double H, double Scarpa, String formula, double S) {
		Sezioni.Add(new sezTrap(Nome, B, H, Scarpa, sezIdr.getFormulaPL(formula), S));		
		addLog("addSezTrap: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " Scarpa:" + Scarpa.ToString("0.##") + " Formula:" + formula + " K: " + S.ToString("0.##"));
	}

	/// <summary>
	/// Reallocates the matrix and path buffer to the current reach count; it must run before
	/// makeMatrix whenever reaches have been added.
	/// </summary>
	void initMatrix() {
		int i, tsize;
		tsize = Tratti.Count;

		Incidenza = new byte[tsize * tsize];
		Percorsi = new int[tsize];

		for (i = 0; i < tsize; i++)
			Percorsi[i] = 0;
		for (i = 0; i < tsize * tsize; i++)
			Incidenza[i] = 0;
	}

	/// <summary>
	/// Starts from the identity matrix. From each head reach (no reach ends at its Pic1) it follows
	/// Pic2 to the next reach's Pic1 until the outfall, and sets (downstream,upstream) to 1 for
	/// every pair on that path. Example: A(n1→n2), C(n4→n2), B(n2→n3): the walks A,B and C,B leave
	/// row B holding A, B and C, so getNTrattiMonte(B) is 3.
	/// </summary>
	void makeMatrix() {
		addLog("->makeMatrix()");
		Tratto tc;
		String  nPic;
		int i, j, tsize, p, k;
		tsize = Tratti.Count;
		for (i = 0; i < tsize; i++) {
			for (j = 0; j < tsize; j++)
				if (i == j)
					setMatrix(i, j, 1);
				else
					setMatrix(i, j, 0);
		}
		for (i = 0; i < tsize; i++) {
			if (isTerminale(i, 1)) {
				for (j = 0; j < tsize; j++)
					setMatrix(i, j, 0);
				setMatrix(i, i, 1);

				tc = Tratti[i];
				nPic = tc.Pic2;

				k = 0;
				p = 0;
				Percorsi[k] = i;

				while (p != -1) {
					// Takes the first reach leaving the node; check, which runs afterwards,
					// rejects nodes with more than one outgoing reach.
					p = findTratto(nPic, 1);
					if (p == -1)
						break;
					k++;
					if (k > tsize) setError(Err.Internal.ToString());
					Percorsi[k] = p;
					nPic = Tratti[p].Pic2;
				}

				if (k != -1) {
					for (j = 0; j <= k; j++) {
						for (p = j + 1; p <= k; p++) {
							setMatrix(Percorsi[j], Percorsi[p], 0);
							setMatrix(Percorsi[p], Percorsi[j], 1);
						}
					}
				}
			}
		}
		addLog("<-makeMatrix()");
	}
	/// <summary>
	/// Row-major access; the row is the downstream reach and the column the candidate upstream
	/// reach.
	/// </summary>
	int getMatrix(int i, int j) {
		return Incidenza[i * Tratti.Count + j];
	}

	void setMatrix(int i, int j, int v) {
		Incidenza[i * Tratti.Count + j] = (byte)v;
	}

	/// <summary>
	/// Builds the matrix and checks for branching without calculating.
	/// </summary>
	public void makeNet() {
		initMatrix();
		makeMatrix();
		check();
	}

	/// <summary>
	/// Finds a reach leaving the node, or failing that one entering it. Returns 1 when that reach
	/// is c or lies upstream of c in the matrix, and 0 when no reach touches the node.
	/// </summary>
	int isMonte(int c, string NomePicchetto) {
		int j = findTratto(NomePicchetto, 1);
		if (j == -1)
			j = findTratto(NomePicchetto, 2);
		if (j == -1)
			return 0;
		if (c == j && Tratti[c].Pic1.Equals(NomePicchetto))
			return 1;
		if (getMatrix(c, j) > 0)
			return 1;
		return 0;
	}
	/// <summary>
	/// Counts the reaches that start at node s; check treats a count above 1 as a branching
	/// network.
	/// </summary>
	int NVolteTrattoMonte(string s) {
		int i, ret = 0;
		Tratto tr;
		for (i = 1; i <= Tratti.Count; i++) {
			tr = Tratti[i - 1];
			if (tr.Pic1 == s)
				ret++;
		}
		return ret;
	}
	public bool isCapofogna(int t)
	{
		return isTerminale(t, 1);
	}
	public bool isRecapito(int t)
	{
		return isTerminale(t, 2);
	}
	/// <summary>
	/// pos 1 is true when no reach ends at this reach's Pic1, which makes it a head reach; pos 2 is
	/// true when no reach starts at its Pic2, which makes it an outfall.
	/// </summary>
	bool isTerminale(int t, int pos) {
		int i;
		if (pos == 1) i = findTratto(Tratti[t].Pic1, 2); else i = findTratto(Tratti[t].Pic2, 1);
		if (i == -1) return true;
		return false;
	}
	/// <summary>
	/// Sums area, weighted runoff coefficient, weighted slope, small storage and wastewater over
	/// every reach upstream of c, excluding c. It skips reaches whose section is unknown and
	/// reaches separated from c by a pump or tank, whose flow arrives instead through Qsoll or
	/// Qvasca. The stored volume Wo of each reach comes from its last rain flow Q[1]: the wetted
	/// area at that flow depth times the length.
	/// </summary>
	void getMonte(int c)	{
		int tsize, i, j;
		string lst_tratti = "";
		double QscAdd = 0;
        sezIdr sezi;
		Tratto tr, ts, c_tr;
		FSumQp = FSumL = FSumQnp = FSumQn = Perc = 0;
		FSumQpI = FSumQsoll = FSumQvasca = 0;
		FSumJL = FSumJAc = 0;
		FAvgPhi = 0;
		FSumQpI = 0;
		FSumPhiAc = 0;
		FSumWpAc = 0;
		FSumAc = 0;
		FSumWo = 0;

		c_tr = Tratti[c];
		tsize = Tratti.Count;
		for (i = 0; i < tsize; i++) {
			tr = Tratti[i];
			if (getMatrix(c, i) == 0)
				continue;
			if (c == i)
				continue;
			lst_tratti = lst_tratti + " " + tr.Nome;
			sezi = getSezione(tr.Sezione);
			if (sezi == null)
				continue;	
			if (Sollevamenti.Count>0 && IsSollevamento(i, c))  // check sollevamento posto a monte di questo tratto
				continue;
			if (Vasche.Count>0 && IsVascaLaminazione(i, c))  // check vasca scarico posta a monte di questo tratto
				continue;
			FSumL += tr.L;
			FSumQp += tr.Q[1];
			double Wo, hu, sigma;
			if (tr.Q[1] > 0) {
				hu = sezi.gethu(tr.Q[1], tr.Pend);
				sigma = sezi.getSigma(hu);
				Wo = sigma * tr.L;
			}
			else
				Wo = 0;
			// Without active overflows each upstream reach counts in full.
			if (NScaricatori==0 || (NScaricatori>0 && !FlagCalcolaConScaricatori)) {
				FSumWo += Wo;
				FSumAc += tr.Ac;
				FSumWpAc += tr.Wp * tr.Ac;
				FSumPhiAc += tr.Phi * tr.Ac;
				FAvgPhi += tr.Phi * tr.Ac;
				FSumQn += tr.Qn;
				FSumQnp += tr.Qn * tr.Kp;
				FSumQpI += tr.QpI;
				FSumQsoll += tr.Qsoll;
				FSumQvasca += tr.Qvasca;
				FSumJAc += tr.Pend * tr.Ac;
				FSumJL += tr.Pend * tr.L;
			}
			else if (NScaricatori>0 && FlagCalcolaConScaricatori) {
				double F;
				Perc = 0;
				F = 1;
				// F is the share of reach i's contribution that still reaches c. Overflows at c or
				// downstream of c are skipped. For every remaining overflow downstream of i, F is
				// multiplied by one minus the diverted share: an overflow diverting 40% leaves F =
				// 0.6. Wastewater sums are not scaled by F.
				for (j = 0; j < NScaricatori; j++) {
					if (getMatrix(trattiScar[j], c) != 0)
						continue;
					ts = Tratti[trattiScar[j]];
					// Diverted flow by overflow kind: a known flow; a percentage of the arriving
					// rain flow; k times the wastewater sum; or rain flow minus k times the
					// wastewater sum.
					if (ts.tipoScar == (int)TipoScar.QNotaArrivo)
						QscAdd = ts.QuantitaScar;
					else if (ts.tipoScar == (int)TipoScar.PercentualeQpArrivo)
						QscAdd = ts.QuantitaScar / 100 * ts.Q[1];
					else if (ts.tipoScar == (int)TipoScar.kQn)
						QscAdd = ts.SumQn * ts.QuantitaScar;
					else if (ts.tipoScar == (int)TipoScar.Qp_kQn)
						QscAdd = ts.Q[1] - ts.SumQn * ts.QuantitaScar;
					trattiScarPerc[j] = QscAdd / ts.Q[1];
					// A diverted flow below zero or above the arriving rain flow stops the
					// calculation with an error.
					if (QscAdd < 0 || QscAdd > ts.Q[1]) {
						FTratto = ts.Nome;
						Qpioggia = ts.Q[1];
						Qscaricata = QscAdd;
						String s = "Scarico eccessivo nel tratto <" + ts.Nome + "> Qscar("+ QscAdd.ToString("0.###") + ")>Qp(" + Qpioggia.ToString("0.###") + ")";
						addLog(s);
						setError(s);
					}

					if (getMatrix(trattiScar[j], i) != 0) 
						if (ts.Nome != c_tr.Nome)
							F = F * (1 - trattiScarPerc[j]);
				}
				FSumWo += F * Wo;
				FSumAc += F * tr.Ac;
				FSumWpAc += tr.Wp * F * tr.Ac;
				FSumPhiAc += tr.Phi * F * tr.Ac;
				FSumJAc += tr.Pend * F * tr.Ac;
				FSumJL += tr.Pend * F * tr.L;
				FAvgPhi += tr.Phi * F * tr.Ac;
				FSumQn += tr.Qn;
				FSumQnp += tr.Qn * tr.Kp;
				FSumQpI += tr.QpI;
				FSumQsoll += tr.Qsoll;
				FSumQvasca += tr.Qvasca;
			}
		}

		// FAvgPhi has collected phi·Ac, so dividing by the total area gives the area-weighted
		// mean; with no upstream area it stays 0.
		if (FSumAc!=0)
			FAvgPhi = FAvgPhi / FSumAc;

		// A pump or tank at this reach's upstream node feeds the reach with the pump's largest
		// curve flow or the tank outflow, each divided by 1000.
		Sollevamento so = getSollevamentoByPic(c_tr.Pic1);
		if (so != null)	{
			so.Qsoll = so.getQSoll();
			c_tr.Qsoll = so.Qsoll / 1000;
		}
		VascaLaminazione vasca = getVascaSollevamentoByPic(c_tr.Pic1); 
		if (vasca != null)	{
			vasca.Qscarico = vasca.getQScar();
			c_tr.Qvasca = vasca.Qscarico / 1000;
		}
		addLog("Tratti a monte {" + lst_tratti + "}");
	}
	/// <summary>
	/// False when no reach has the given name.
	/// </summary>
	public bool isMonte(String NomePicchetto, String NomeTratto) {
		int c = findTratto(NomeTratto);
		if (c == -1)
			return false;
		int i = isMonte(c, NomePicchetto);
		return (i==1);
	}
	/// <summary>
	/// Includes the reach itself, so a head reach counts 1. Every upstream reach has a strictly
	/// smaller count than the reaches below it, which is why Calculate processes counts in
	/// increasing order.
	/// </summary>
	int getNTrattiMonte(int c) {
		int r = 0;
		for (int i = 0; i < Tratti.Count; i++)
			if (getMatrix(c, i) > 0)
				r++;
		return r;
	}
	/// <summary>
	/// Takes the largest tc among the reaches entering c's upstream node and returns it if it
	/// exceeds c's own tr. Example: incoming tc 12 and 18 with tr 15 give 18.
	/// </summary>
	double GetTrOrTcMax(int c) {
		double tempoMax = 0;
		for (int i = 0; i < Tratti.Count; i++) {
			if (Tratti[i].Pic2.Equals(Tratti[c].Pic1))  {
				if (Tratti[i].tc > tempoMax)
					tempoMax = Tratti[i].tc;
			}
		}
		if (tempoMax > Tratti[c].tr)
			return tempoMax;
		else
			return Tratti[c].tr;
	}

	/// <summary>
	/// Returns an empty list whatever the arguments.
	/// </summary>
	public List<String> getPercorso(String daTratto, String aTratto) {
		List<String> ret = new List<String>();
		return ret;
	}

	//---------- funzioni di ricerca -----------------

	public int findTratto(String Pic, int pic) {
	// ricerca tratto con Pic indicato
		int i;
		Tratto tr;
		for (i = 0; i < Tratti.Count; i++) {
			tr = Tratti[i];
			if (pic == 1 && tr.Pic1.Equals(Pic)) return i;
			if (pic == 2 && tr.Pic2.Equals(Pic)) return i;
		}
		return -1;
	}
	/// <summary>
	/// 0-based index of the first reach with the given name, or -1.
	/// </summary>
	int findTratto(string NomeTratto) {
	// ricerca tratto con nome indicato
		int i;
		Tratto tr;
		for (i = 1; i <= Tratti.Count; i++) {
			tr = Tratti[i - 1];
			if (tr.Nome.Equals(NomeTratto))
				return i - 1;
		}
		return -1;
	}

	public bool findSollevamentoByPic(String NomePic) {
	// ricerca sollevamento tramite nome Picchetto
		foreach (Sollevamento so in Sollevamenti)
			if (so.Pic.Equals(NomePic))
				return true;
		return false;
	}
	public Sollevamento getSollevamentoByPic(String NomePic) {
		// ricerca sollevamento tramite nome Picchetto
		foreach (Sollevamento so in Sollevamenti)
			if (so.Pic.Equals(NomePic))
				return so;
		return null;
	}
	public VascaLaminazione getVascaSollevamentoByPic(String NomePic) {
		// ricerca vasca tramite nome Picchetto
		foreach (VascaLaminazione vasca in Vasche)
			if (vasca.Pic.Equals(NomePic))
				return vasca;
		return null;
	}
	/// <summary>
	/// Matches on the pump's node name, not on its own name.
	/// </summary>
	public Sollevamento findSollevamento(String Nome) {
		// ricerca sollevamento tramite nome Picchetto
		foreach (Sollevamento so in Sollevamenti)
			if (so.Pic.Equals(Nome))
				return so;
		return null;
	}
	public double getQSollevata(String Nome) {
		// ricerca sollevamento 
		foreach (Sollevamento so in Sollevamenti)
			if (so.Nome.Equals(Nome))
				return so.Qsoll;
		return 0;
	}
	public double getQVascaScaricata(String Nome) {
	// ricerca vasca scarico
		foreach (VascaLaminazione v in Vasche)
			if (v.Nome.Equals(Nome))
				return v.Qscarico;
		return 0;
	}
	/// <summary>
	/// Walks downstream from t1 through each reach's Pic2 until it reaches t2 and reports whether a
	/// pump sits on any node passed. A pump at t2's upstream node is found at the Pic2 of the
	/// previous reach, so it counts. The walk also stops at the outfall.
	/// </summary>
	public bool IsSollevamento(int t1, int t2) {
	// ricerca sollevamento su tratti
		Tratto tr1 = Tratti[t1];
		Tratto tr2 = Tratti[t2];
		while (tr1.Nome!=tr2.Nome) {
			if (IsSollevamento(tr1.Pic2))
				return true;
			int i = findTratto(tr1.Pic2, 1);
			if (i<0)
				break;
			tr1 = Tratti[i];
		}
		return false;
	}
	/// <summary>
	/// Same walk as IsSollevamento(int,int), looking for tanks.
	/// </summary>
	public bool IsVascaLaminazione(int t1, int t2) {
	// ricerca vasca di scarico su tratti
		Tratto tr1 = Tratti[t1];
		Tratto tr2 = Tratti[t2];
		while (tr1.Nome!=tr2.Nome) {
			if (IsVascaLaminazione(tr1.Pic2))
				return true;
			int i = findTratto(tr1.Pic2, 1);
			if (i<0)
				break;
			tr1 = Tratti[i];
		}
		return false;
	}
	public double getQSollevamento(String Nome) {
	// ricerca Q sollevamento tramite nome
		Sollevamento so = findSollevamento(Nome);
		if (so!=null)
			return so.Qsoll;
		return 0;
	}
	public bool findPicchetto (String Nome)
	{
	// ricerca nodo tramite nome
		foreach (Picchetto p in Picchetti)
			if (p.Nome.Equals(Nome))
				return true;
		return false;
	}
	/// <summary>
	/// Matches on x and y within 0.01 and ignores z; returns the first matching name or null.
	/// </summary>
	public String findPicchetto(double x, double y, double z) {
	// ricerca nodo tramite coordinate
		foreach (Picchetto p in Picchetti) {
			if (Math.Abs(p.x-x)<=0.01 && Math.Abs(p.y-y)<=0.01)
				return p.Nome;
		}		
		return null;
	}
	public Picchetto findPicchetto2(double x, double y, double z) {
	// ricerca nodo tramite coordinate
		foreach (Picchetto p in Picchetti) {
			if (Math.Abs(p.x-x)<=0.01 && Math.Abs(p.y-y)<=0.01)
				return p;
		}		
		return null;
	}

	/// <summary>
	/// Flow reaching the current pump: the sum over reaches ending at its node. A reach with an
	/// overflow passes on Qtotscar minus the diverted part. getDatiTratto is called with the
	/// 1-based index and, once bIsCalc is set, reruns getMonte and updates that reach's results.
	/// </summary>
	double getQsoll() {
		double ret = 0;
		double qscar = 0;
		if (soll!=null) {
			for (int i = 1; i <= Tratti.Count; i++) {
				Tratto tr = Tratti[i - 1];
				if (tr.Pic2 == soll.Pic) {
					getDatiTratto(curTratto = i);
					if (tipoScar > 0) {
						if (tipoScar == (int)TipoScar.QNotaArrivo)
							qscar = tratto.Qtotscar - tratto.QuantitaScar;
						else if (tipoScar == (int)TipoScar.PercentualeQpArrivo)
							qscar = tratto.Qtotscar - tratto.Qtotscar * tratto.QuantitaScar / 100;
						else if (tipoScar == (int)TipoScar.kQn)
							qscar = tratto.Qtotscar - tratto.Qn / 1000 * tratto.QuantitaScar;
						ret += qscar;
					} else
						ret += tratto.Q[0];
				}
			}
			return ret;
		}
		else
			return 0.0;
	}

	/// <summary>
	/// Head losses in the pump's delivery pipe. Below 2300 it uses the laminar friction factor
	/// 64/velso, and above it an explicit turbulent expression built on log10(3.71·D/eps). The
	/// distributed loss is 8λL/(π²gD⁵)·Q², as in Darcy-Weisbach. The local loss k·Q²/(2g·π²D⁴/16)
	/// equals k·V²/2g. DYd is left unchanged when the flow is zero, so callers zero it first.
	/// </summary>
	void calcolaPerdite(ref double DYd, ref double DYc) {
		double eps, adim, lambda, perdDist;
		double velso = 0, QSolx;
		DYc = 0;
		if (!object.Equals(soll, null)) {
			eps = soll.eps / 1000;
			QSolx = getQsoll();
			// Also stores the arriving flow in soll.Qsoll as a side effect.
			soll.Qsoll = QSolx;
			if (3.1667253948185113E-06 * soll.D != 0)
				velso = 4 * Math.Abs(QSolx) / (3.1667253948185113E-06 * soll.D);
			else
				setError(Err.Internal.ToString());
			if (velso < 2300)
				lambda = 64 / velso;
			else {
				adim = 0.25 * Math.Pow((Math.Log10(3.71 * soll.D / eps)), -2);
				lambda = adim * Math.Pow(1 + 4 / (velso * eps / soll.D), 2);
			}
			if (lambda <= 0)
				setError("Lambda nella formula di Colebrook-White fuori limiti");
			perdDist = 8 * lambda / (Math.Pow(3.141592653589793, 2) * 9.81 * Math.Pow(soll.D, 5)) * soll.L;
			if (perdDist != 0 && QSolx != 0)
				DYd = perdDist * Math.Pow(Math.Abs(QSolx), 2);
			DYc = soll.k * Math.Pow(Math.Abs(QSolx), 2) / (19.62 * Math.Pow(3.141592653589793, 2) / 16 * Math.Pow(soll.D, 4));
		}
	}

	/// <summary>
	/// For each reach ending at the pump node, the free height is the dig depth (hScavo2 unless it
	/// holds 10000, otherwise hScavo) plus the fall L·Pend, minus the flow depth h[0] and the
	/// ground drop between its end nodes. Returns the largest value, or 0 when none is positive.
	/// </summary>
	double FindPeloLiberoMonteSoll() {
		double sezioneLibera, ret = 0;
		if (!object.Equals(soll, null)) {
			for (int i = 1; i <= Tratti.Count; i++) {
				Tratto tr = Tratti[i - 1];
				if (tr.Pic2 == soll.Pic) {
					getDatiTratto(curTratto = i);
					Picchetto my_monte = getPicchetto(tr.Pic1);
					Picchetto my_valle = getPicchetto(tr.Pic2);
					if (tr.hScavo2 != 10000)
						sezioneLibera = tr.hScavo2 + tr.L * tr.Pend - tr.h[0] - (my_monte.z - my_valle.z);
					else
						sezioneLibera = tr.hScavo + tr.L * tr.Pend - tr.h[0] - (my_monte.z - my_valle.z);
					if (sezioneLibera > ret)
						ret = sezioneLibera;
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Required downstream level: Zvalle minus the depth still free above the flow in the reach
	/// leaving the pump node. If several reaches leave the node the last one wins; with none,
	/// Zvalle is returned.
	/// </summary>
	double getHvalle2(string PicSoll)	{
		double ret = 0, Y;
		bool flag = false;
		if (!object.Equals(soll, null))
		{
			for (int i = 1; i <= Tratti.Count; i++)
			{
				Tratto tr = Tratti[i - 1];
				if (tr.Pic1 == soll.Pic)
				{
					flag = true;
					getDatiTratto(curTratto = i);
					Y = tr.hScavo - tr.h[0];
					ret = soll.Zvalle - Y;
				}
			}
			if (!flag)
				ret = soll.Zvalle;
		}
		return ret;
	}
	/// <summary>
	/// indexSoll is 1-based. Fills QPompa and HPompa from the curve pairs and sets NPuntiPompa to
	/// the token count: "0;20;10;15;20;0" gives 6 tokens and three points.
	/// </summary>
	void getDatiPompa(int indexSoll) {
		int i, j;
		String[] split ;
		Sollevamento so;

		so = Sollevamenti[indexSoll - 1];
		if (so!=null && null!=so.Curva)	{
			split = so.Curva.Split(';');
			NPuntiPompa = split.Length;
			j = 0;
			for (i = 1; i <= NPuntiPompa; i++)	{
				if (i % 2 == 0) {
					j++;
					continue;
				}
				QPompa[i - j - 1] = Convert.ToDouble(split[i - 1]);
				HPompa[i - j - 1] = Convert.ToDouble(split[i]);
			}
		}
	}
	/// <summary>
	/// Returns the pump head at the arriving flow with a negative sign, and 0 beyond the curve's
	/// reach. A single point sets the shutoff head A from that point's head times a fixed factor
	/// and fits a parabola through the point. Three points fit H = H0 − A·Q^B through the second
	/// and third points; for (0,20),(10,15),(20,0), B = ln(5/20)/ln(10/20) = 2, A = 5/100 = 0.05
	/// and qmax = 20. Any other count interpolates linearly between consecutive points around the
	/// flow.
	/// </summary>
	double getDYPompa(int indexSoll) {
		double DYPompa = 0, p1;
		double QpompaX, A = 0, B = 0, qmax = 0;
		int i;
		DYPompa = 0;
		getDatiPompa(indexSoll);
		Sollevamento so = Sollevamenti[indexSoll - 1];
		if (!object.Equals(so, null)) {
			QpompaX = getQsoll();
			if (NPuntiPompa == 2) {
				A = HPompa[0] * 1.3333333333333335;
				p1 = (A - HPompa[0]) / Math.Pow(QPompa[0], 2);
				qmax = Math.Sqrt(A / p1);
				if (QpompaX > qmax)
					DYPompa = 0;
				else
					DYPompa = -(A - p1 * Math.Pow(QpompaX, 2));
			}
			else if (NPuntiPompa == 6)	{
				if (Math.Abs(HPompa[0] - HPompa[2]) != 0)
					B = Math.Log((HPompa[0] - HPompa[1])/(HPompa[0] - HPompa[2])) / Math.Log(QPompa[1] / QPompa[2]); 
				else
					setError("Errore interno");
				if (Math.Pow(QPompa[1], B) != 0)
					A = ((HPompa[0] - HPompa[1])/ Math.Pow(QPompa[1], B));
				else
					setError("Errore interno");
				if (B != 0)
					qmax = Math.Exp((Math.Log(HPompa[0]) - Math.Log(A))/ B);
				else
					setError("Errore interno");
				if (QpompaX > qmax)
					DYPompa = 0;
				else
					DYPompa = -(HPompa[0] - A * Math.Pow(QpompaX, B));
			}
			else
			{
				for (i = 1; i <= NPuntiPompa; i++)	{
					if (QpompaX >= QPompa[i - 1] && QpompaX <= QPompa[i])
						DYPompa = -(HPompa[i - 1] + (QpompaX - QPompa[i - 1]) * (HPompa[i] - HPompa[i - 1]) / (QPompa[i] - QPompa[i - 1]));
				}
			}
		}
		return DYPompa;
	}

	/// <summary>
	/// Raises BiforcateStructure for the first node found with more than one outgoing reach.
	/// </summary>
	void check() {
		for (int i = 1; i <= Tratti.Count; i++) {
			if (NVolteTrattoMonte(Tratti[i - 1].Pic1) > 1)
				setError(Err.BiforcateStructure, Tratti[i - 1].Nome, "Rete biforcata: da un nodo può uscire un solo tratto");
		}
	}

	//    funzione di calcolo
	public void Calculate() {
		addLog("->Calculate()");
		addLog("***** IMPOSTAZIONI");
		addLog("TipoFognatura: " + _ListofTipo[TipoFognatura]);
		addLog("Metodo: " + metodo.ToString());
		addLog("Precisione: " + FPrecisione.ToString());
		if (LegPio.tLP== LegPio.tLegPio.monomia1)
			addLog("Legge di pioggia monomia 1 tratto a,n: " + LegPio.a.ToString("0.####") + "," + LegPio.n.ToString("0.####"));
		else if (LegPio.tLP== LegPio.tLegPio.monomia2)
			addLog("Legge di pioggia monomia 2 tratti a,n,a1,n1: " + LegPio.a.ToString("0.####") + "," + LegPio.n.ToString("0.####") + "," + LegPio.a1.ToString("0.####") + "," + LegPio.n1.ToString("0.####"));
		else if (LegPio.tLP== LegPio.tLegPio.treParams)
			addLog("Legge di pioggia a 3 parametri a,b,m: " + LegPio.a.ToString("0.####") + "," + LegPio.b.ToString("0.####") + "," + LegPio.m.ToString("0.####"));
		else if (LegPio.tLP== LegPio.tLegPio.vapi)
			addLog("Legge di pioggia modello VAPI Compartimento: " + LegPio.tV.ToString());		
		addLog("Puppini: " + FFlagPuppini.ToString());
		addLog("Fantoli: " + FFlagFantoli.ToString());
		addLog("Numero di picchetti totali: " + Picchetti.Count.ToString());
		addLog("Numero di tratti totali: " + Tratti.Count.ToString());
		foreach (Tratto tr in Tratti) {
			addLog("Tratto " + tr.Nome + ": (" + tr.Pic1 + ")-(" + tr.Pic2 + ") " + tr.linkName);
		}
		addLog("*****************");

		bIsCalc = false;

		// Overflow reaches are recounted here, which replaces any value set through
		// setScaricatori.
		NScaricatori = 0;
		for (int i = 1; i <= Tratti.Count; i++) {
			tratto = Tratti[i - 1];
			if (tratto.tipoScar>0) {
				NScaricatori++;
				trattiScar[NScaricatori - 1] = i - 1;
			}
		}
		initMatrix();
		makeMatrix();
		check();

		FQmax = 0;

		nCiclo = 0;

		if (NScaricatori>0)
			addLog("Presenza di " + NScaricatori.ToString() + "scaricatori: 1°GIRO di calcolo senza scaricatori");
		// The first pass ignores overflows so that every reach has a rain flow from which getMonte
		// can work out the diverted shares in the second pass.
		FlagCalcolaConScaricatori = false;
		for (int cont = 1; cont <= Tratti.Count; cont++)
			for (int j = 0; j < Tratti.Count; j++)
				if (getNTrattiMonte(j) == cont) {
					// Outside the receiving node's catchment, break leaves the scan of the current
					// count, and the remaining reaches with that count are not computed in this
					// pass.
					if (FFlagRecapito)
						if (isMonte(j, Recapito) == 0)
							break;
					nCiclo++;
					calcolaTratto(j);
				}
		bIsCalc = true;

		// 2° GIRO
		// prima di ripetere il calc. controlla se ci sono tratti con:
		// scaricatori e sollevamenti contemporaneamente
		// in quel caso forza il transito per il tratto = massimo calcolato nello scaricatore
		if (bIsCalc && NScaricatori>0) {
			addLog("Controllo se ci sono tratti con scaricatore e sollevamento");
			for (int i = 1; i <= Tratti.Count; i++) {
				// With bIsCalc true, getDatiTratto (1-based) reruns getMonte and refreshes tratto.
				// Overflow reaches that discharge onto a pump node then take their full total flow
				// as Qtotscar.
				getDatiTratto(i);
				if (IsSollevamento(tratto.Pic2) && tratto.tipoScar > 0)
					tratto.Qtotscar = tratto.Q[0];
			}
		}

		// second giro
		if (NScaricatori>0) {
			addLog("2° GIRO di calcolo con la presenza dei scaricatori");
			FlagCalcolaConScaricatori = true;
			for (int cont = 1; cont <= Tratti.Count; cont++)
				for (int j = 0; j < Tratti.Count; j++)
					if (getNTrattiMonte(j) == cont) {
						if (FFlagRecapito)
							if (isMonte(j, Recapito) == 0)
								break;
						nCiclo++;
						calcolaTratto(j);
					}
		}

		{
		// pompa
		int i;
		double perded = 0, percan = 0, perdTot = 0, hv = 0, hm = 0;
		double DYPompa = 0;

		for (i = 1; i <= Sollevamenti.Count; i++) {
			soll = Sollevamenti[i - 1];
			pic = getPicchetto(soll.Pic);
			hm = FindPeloLiberoMonteSoll();
			// Upstream head is the node level minus the free height of the incoming pipes.
			soll.Hmonte = pic.z - hm;
			perded = 0;
			percan = 0;
			DYPompa = 0;
			// getDYPompa returns a negative head, so the sign is flipped back here.
			DYPompa = -getDYPompa(i);
			calcolaPerdite(ref perded, ref percan);
			perdTot = perded + percan;
			soll.DY = perdTot;
			soll.DYd = perded;
			soll.DYc = percan;
			soll.Hpompa = DYPompa;
			// Downstream head is upstream head plus pump head minus both losses; Verif is 1 when
			// it reaches the level required by the reach leaving the node.
			soll.Hvalle = soll.Hmonte + DYPompa - perded - percan;
			hv = getHvalle2(soll.Pic);
			soll.Hvalle2 = hv;
			if (soll.Hvalle >= hv)
				soll.Verif = 1;
			else
				soll.Verif = 0;
		}
		}

		//  FINE
		addLog("<-Calculate()");
	}
	
	/// <summary>
	/// Computes reach i (0-based): upstream totals, rain flow by the chosen method, wastewater,
	/// pumped and tank flows, then depth, velocity and filling ratio in each slot. The outer loop
	/// repeats whenever NextSezione switches to a larger section and ends at the break after the
	/// final checks.
	/// </summary>
	void calcolaTratto(int i) {
		addLog("->calcolaTratto(" + i.ToString()+")");
		int cont = 0, j;
		double tm = 0, temp2 = 0, tp, Wold = 0, u, w, Dtau, Kinv, A, t;
		double coeffA, coeffN;
		status = 0;
		double riapri = 0;

		curTratto = i;
		Tratto tr = Tratti[i];
		FTratto = tr.Nome;
		tr.intensita = 0;
		tr.SumAc = 0;
		tr.AvgPhi = 0;
		tr.u = 0;
		tr.sigma = 0;
		// Clears slots 1–3. Q[0] is recomputed further down.
		for (j = 1; j < 4; j++)
			tr.Q[j] = tr.h[j] = tr.V[j] = tr.Gr[j] = 0;
		if (tr.Pend <= 0 && !tr.bImmissione)
			setError(Err.PendZero.ToString());

		FSezName = tr.Sezione;

		double Ac = tr.Ac;
		double Pend = tr.Pend;
		double L = tr.L;
		double Phi = tr.Phi;
		double Wp = tr.Wp;
		
		addLog("\nTRATTO:" + tr.Nome + " J:" + tr.Pend.ToString("0.####") + " Ac:" + tr.Ac.ToString() + " L:" + tr.L.ToString("0.##") + " Phi:" + tr.Phi.ToString("0.####") + " Wp:" + tr.Wp.ToString("0.##"));
		getMonte(i);
		addLog("Qsoll:" + tr.Qsoll.ToString("0.####") + " Qvasca:" + tr.Qvasca.ToString("0.####"));
		addLog("SumAc:" + FSumAc.ToString("0.####") + " AvgPhi:" + FAvgPhi.ToString("0.####") + " SumL:" + FSumL.ToString("0.####") + " SumQsoll:" + FSumQsoll.ToString("0.####") + " SumQvasca:" + FSumQvasca.ToString("0.####"));
		// With Puppini on, the rain law receives the total area including this reach; otherwise it
		// receives 0.
		if (FFlagPuppini)
			LegPio.setPuppini(FSumAc + Ac);
		else
			LegPio.setPuppini(0);

		LegPio.setFantoli(FFlagFantoli);
		
		tr.a = LegPio.getCoeffA(0);
		tr.n = LegPio.getCoeffN(0);

		// Every repetition reloads sezidr from FSezName, which NextSezione may have changed.
		while (true) {
			Wold = 0;
			if (!tr.bImmissione) {
				double HtotSez;
				sezidr = getSezione(FSezName);
				if (sezidr == null)
					setError(Err.SezioneSconosciuta.ToString());
				else
					tr.Sezione = FSezName;
				try {
					HtotSez = sezidr.getHTot();
					FQSezMax = sezidr.getQuMax(tr.Pend);
					tr.h[1] = sezidr.geth();
					addLog("Sez: " + sezidr.Name + " Htot:" + HtotSez.ToString("0.##") + " Qmax:" + FQSezMax.ToString("0.####") + " hu:" + tr.h[1].ToString("0.##"));
				}
				catch {
					setError(Err.InternalSezIdr.ToString());
				}
			}
		
			cont = 0;

			// Rain flow is skipped for wastewater-only networks. The inner loop repeats when the
			// critical duration falls on another segment of the rain law, and is skipped when
			// there is no area at all.
			if (TipoFognatura != (int)TipoFog.Nera) {
				coeffA = LegPio.getCoeffA(0);
				coeffN = LegPio.getCoeffN(0);
				bool bNuovaSezione = false;
				bool bCambiato = true;
				while (bCambiato && (FSumAc != 0 || Ac != 0)) {
					bCambiato = false;
					switch (metodo) {
					/******************************/
					/**********  INVASO  **********/
					/******************************/
					case (int)mc.Invaso:
						addLog("->CASO INVASO");
						Kinv = sezidr.getC();
						// Base specific flow from the weighted runoff coefficient of upstream plus
						// this reach and the rain law coefficients, scaled by the section
						// coefficient.
						u = Kinv * coeffN * Math.Pow((FAvgPhi * FSumAc + Phi * Ac) / (FSumAc + Ac) * coeffA, 1 / coeffN);
						tr.sigma = sezidr.getSigma(tr.h[1]);
						tr.Wo = tr.sigma * L;
						// Keeps the relative change test below from dividing by zero when the
						// section has no wetted area.
						if (tr.Wo == 0)
							tr.Wo = 1;
						// Fixed-point loop on the stored volume. The specific volume w is
						// (upstream Wo + own Wo + small storage)/(total area·10000), and u is
						// reduced by w^(1/n−1). The new Q gives a new depth and wetted area and
						// hence a new Wo. It stops when the relative change falls below
						// FPrecisione, or after MAXITE rounds with NonConverge.
						while (Math.Abs(Wold - tr.Wo) / tr.Wo >= FPrecisione)
						{
							cont++;
							if (cont > MAXITE)
								setError(Err.NonConverge, tr.Nome, "Precisione max: " + (Math.Abs(Wold - tr.Wo) / tr.Wo).ToString("0.######"));
							Wold = tr.Wo;
							w = (FSumWo + tr.Wo + FSumWpAc + Wp * Ac) / ((FSumAc + Ac) * 10000);
							addLog("FSumAc=" + FSumAc.ToString() + " Wp=" + Wp.ToString("0.##") + " Ac=" + Ac.ToString() + " w=" + w.ToString("0.####"));
							Dtau = Math.Pow(w, 1 / coeffN - 1);
							tr.u = u / Dtau;
							tr.Q[1] = tr.u * (FSumAc + Ac) / 1000;
							addLog("c: "+Kinv.ToString("0.##") + " u="+ u.ToString("0.##") + "/" + Dtau.ToString("0.####") + ":" + tr.u.ToString("0.##") + " Q:" + tr.Q[1].ToString("0.##"));
							try {
								tr.h[1] = sezidr.gethu(tr.Q[1], Pend);
								tr.sigma = sezidr.getSigma(tr.h[1]);
							}
							catch {
								setError(Err.InternalSezIdr.ToString());
							}
							tr.Wo = tr.sigma * L;
							addLog("Abs(Wc-Wo)/Wo>=prec (" + (Math.Abs(Wold - tr.Wo) / tr.Wo).ToString("0.######") + ">=" + FPrecisione.ToString() + ")");
						}

						// recalcola la t e da 1/t
						A = BisezioneEps(coeffN, 1.001, 10);
						t = A * tr.Q[1] * 3600 / (coeffA * (FAvgPhi * FSumAc + Phi * Ac) * 10000);
						riapri = Math.Pow(t, 1 / (coeffN - 1));
						// calcola l'intensità
						tr.intensita = LegPio.getI(riapri);

						// If the law coefficients at riapri differ from those used, as in a
						// two-segment law, the loop reruns with the new coefficients.
						if (LegPio.getCoeffA(riapri) != coeffA || LegPio.getCoeffN(riapri) != coeffN)	{
							addLog("Cambiato tratto della legge di pioggia t:" + riapri.ToString("0.##"));
							coeffA = LegPio.getCoeffA(riapri);
							coeffN = LegPio.getCoeffN(riapri);
							bCambiato = true;
							break;
						}
						// Capacity is checked only in the final pass. When the rain flow exceeds
						// the section maximum and checkLimitiSezione returns true, this raises an
						// error or moves to the next section. In the latter case break leaves the
						// switch and the outer loop continues with the new section.
						if (NScaricatori==0 || (NScaricatori>0 && FlagCalcolaConScaricatori)) {
							if (tr.Q[1] > FQSezMax && checkLimitiSezione(tr)) {
								if (!bFlagGerarchia)
									setError(Err.SezInsuffQPioggia, tr.Nome, FQSezMax.ToString("0.####") + "<" + tr.Q[1].ToString("0.####"));
								else {
									if (NextSezione(i)) {
										bNuovaSezione = true;
										break;
									}
									setError(Err.GerarchiaInsufficiente.ToString() + ": " + tr.Q[1].ToString("0.####") + ">" + FQSezMax.ToString("0.####") + " [" + tr.Sezione + "]");
								}
							}
						}
						addLog("<-CASO INVASO");
						break;

					/*********************************/
					/**********  IANNELLI  ***********/
					/*********************************/
					case (int)mc.Iannelli:
						addLog("->CASO IANNELLI");
						Kinv=sezidr.GetC();
						u = Kinv * coeffN * Math.Pow((FAvgPhi * FSumAc + Phi * Ac) / (FSumAc + Ac) * coeffA, 1 / coeffN);
						// Stored volume is not iterated here: it is Wp·area·FCotecchia·area^0.227.
						tr.Wo = Wp * (FSumAc + Ac) * FCotecchia * Math.Pow(FSumAc + Ac, 0.227);
						w = (tr.Wo + Wp * (FSumAc + Ac)) / (FSumAc + Ac) / 10000;
						Dtau = Math.Pow(w, 1 / LegPio.getCoeffN(riapri) - 1);
						tr.u = u / Dtau;
						tr.Q[1] = tr.u * (FSumAc + Ac) / 1000;
						addLog("c: "+Kinv.ToString("0.##") + " u="+ u.ToString("0.##") + "/" + Dtau.ToString("0.####") + ":" + tr.u.ToString("0.##") + " Q:" + tr.Q[1].ToString("0.##"));

						// recalcola la t e da 1/t
						A = BisezioneEps(LegPio.getCoeffN(riapri), 1.001, 10);
						t = A * tr.Q[1] * 3600 / (coeffA * (FAvgPhi * FSumAc + Phi * Ac) * 10000);
						riapri = Math.Pow(t, 1 / (coeffN - 1));
						// calcola l'intensità
						tr.intensita = LegPio.getI(riapri);

						if (LegPio.getCoeffA(riapri) != coeffA || LegPio.getCoeffN(riapri) != coeffN)
						{
							addLog("Cambiato tratto della legge di pioggia t:" + riapri.ToString("0.##"));
							coeffA = LegPio.getCoeffA(riapri);
							coeffN = LegPio.getCoeffN(riapri);
							bCambiato = true;
							break;
						}
						try {
							tr.h[1] = sezidr.gethu(tr.Q[1], Pend);
						}
						catch {
							setError(Err.InternalSezIdr.ToString());
						}
						addLog("<-CASO IANNELLI");
						break;

					/*************************************************/
					/**********CORRIVAZIONE - tp;t ITERATIVO **********/
					/*************************************************/
					case (int)mc.Corrivazione:
						addLog("->CASO CORRIVAZIONE");
						// Starts from the larger of the upstream tc and the reach's own tr, with
						// the travel time at full-section velocity.
						FTcMonte = GetTrOrTcMax(i);
						try {
							tr.sigma = sezidr.getSigma(tr.h[1]);
						}
						catch {
							setError(Err.InternalSezIdr.ToString());
						}
						tp = L / (FQSezMax / tr.sigma) / 60;
						// Iterates the travel time tp in minutes. tm = (upstream time + tp)/60 in
						// hours sets the intensity, the rational formula gives Q, and the new
						// depth and wetted area give a new velocity and tp. It stops when tp
						// changes by less than FPrecisione.
						while (Math.Abs(temp2 - tp) / tp >= FPrecisione)
						{
							cont++;
							if (cont > MAXITE)
								setError(Err.NonConverge.ToString());
							temp2 = tp;
							tm = (FTcMonte + temp2) / 60;
							tr.intensita = LegPio.getI(tm);
							if (tr.intensita <= 0)
								setError(Err.intensita.ToString());
							tr.Q[1] = (FSumPhiAc * 10000 + Ac * 10000 * Phi) * tr.intensita / 3600;
							try {
								tr.h[1] = sezidr.gethu(tr.Q[1], Pend);
								tr.sigma = sezidr.getSigma(tr.h[1]);
							}
							catch {
								setError(Err.InternalSezIdr.ToString());
							}
							tp = L / (tr.Q[1] / tr.sigma) / 60;
						}
						if (NScaricatori==0 || (NScaricatori>0 && FlagCalcolaConScaricatori)) {
							if (tr.Q[1] > FQSezMax && checkLimitiSezione(tr))
							{
								addLog("Qp>Qmax: " + tr.Q[1].ToString("0.####") + ">" + FQSezMax.ToString("0.####"));
								if (!bFlagGerarchia) 
									setError(Err.SezInsuffQPioggia, tr.Nome, FQSezMax.ToString("0.####") + "<" + tr.Q[1].ToString("0.####"));
							}
						}
						tr.Wo = tr.sigma * L;
						tr.u = tr.Q[1] / ((FSumAc + Ac) / 1000);
						addLog("tu[l/s/ha]=" + tr.u.ToString("0.####"));
						addLog("tc[min]=TcMonte+tp=" + FTcMonte.ToString("0.####") + "+" + temp2.ToString("0.####") + "=" + (FTcMonte + temp2).ToString("0.####"));
						addLog("tc[ore]=tc/60=" + tm.ToString("0.####"));
						addLog("i(" + tm.ToString("0.####") + ")=" + tr.intensita.ToString("0.####"));
						addLog("Wo: " + tr.Wo.ToString("0.####"));
						addLog("Qp: " + tr.Q[1].ToString("0.####"));
						addLog("<-CASO CORRIVAZIONE");
						break;

					case (int)mc.IUHInvaso:
						break;

					case (int)mc.InvasoK:
						/**********  INVASO K  ***********/
						addLog("->CASO INVASOK");
						// Total area, area-weighted runoff coefficient and length-weighted mean
						// slope in percent of upstream plus this reach.
						double knew = FSumAc + Ac;
						double phinew = (FAvgPhi * FSumAc + Phi * Ac) / (FSumAc + Ac);
						double newp = (FSumJL + Pend * L) / (FSumL + L) * 100;
						// formulaK 0: K = 4.19·A^0.3·phi^−0.45·p^−0.38 − 0.21. formulaK 1 uses
						// length over area, raised to 150 when lower. K is never below 5.
						if (formulaK == 0)
						{
							tr.Kinvaso = 4.19 * Math.Pow(knew, 0.3) * Math.Pow(phinew, -0.45) * Math.Pow(newp, -0.38) - 0.21;
						}
						else if (formulaK == 1)
						{
							double PRR;
							PRR = (FSumL + L) / knew;
							if (PRR < 150) PRR = 150;
							tr.Kinvaso = 0.5 * Math.Pow(knew, 0.351) * Math.Pow(PRR, 0.358) * Math.Pow(phinew, -0.163) * Math.Pow(newp, -0.290);
						}
						else setError(Err.Internal.ToString());
						if (tr.Kinvaso<5) tr.Kinvaso = 5;
						// The specific flow comes from the first segment of the rain law and K in
						// minutes; Q = u/1000 · area · phi.
						tr.u = 6500000/Math.Pow(3600,LegPio.getCoeffN(0))*LegPio.getCoeffA(0)*Math.Pow(tr.Kinvaso*60,(LegPio.getCoeffN(0)-1));
						tr.Q[1] = tr.u / 1000 * knew * phinew;
						// recalcola la t e da 1/t
						A = BisezioneEps(LegPio.getCoeffN(riapri), 1.001, 10);
						t = A * tr.Q[1] * 3600 / (coeffA * (FAvgPhi * FSumAc + Phi * Ac) * 10000);
						riapri = Math.Pow(t, 1 / (coeffN - 1));
						tr.intensita = LegPio.getI(riapri);
						if (LegPio.getCoeffA(riapri) != coeffA || LegPio.getCoeffN(riapri) != coeffN)	{
							addLog("Cambiato tratto della legge di pioggia t:" + riapri.ToString("0.##"));
							coeffA = LegPio.getCoeffA(riapri);
							coeffN = LegPio.getCoeffN(riapri);
							bCambiato = true;
							break;
						}
						try {
							tr.h[1] = sezidr.gethu(tr.Q[1], Pend);
						}
						catch {
							setError(Err.InternalSezIdr.ToString());
						}
						addLog("<-CASO INVASOK");
						break;
					} // switch (metodo)
				}
				if (bNuovaSezione)
					continue;

				// Outside the Invaso-K and Iannelli methods without overflows, or in any second
				// pass, an excess rain flow triggers the same error-or-upsize rule.
				if (!(metodo == (int)mc.InvasoK || metodo == (int)mc.Iannelli || NScaricatori != 0) || (NScaricatori > 0 && FlagCalcolaConScaricatori)) {
					if (tr.Q[1] > FQSezMax && checkLimitiSezione(tr)) {
						if (!bFlagGerarchia) 
							setError(Err.SezInsuffQPioggia.ToString());
						if (bFlagGerarchia) {
							if (NextSezione(i))
								continue;
							setError(Err.GerarchiaInsufficiente.ToString());
						}
					}
				}
				tr.h[1] = sezidr.gethu(tr.Q[1], Pend);
				tr.sigma = sezidr.getSigma(tr.h[1]);
				tr.Wo = tr.sigma * L;
				tr.V[1] = tr.Q[1] / tr.sigma;
			}

			// Total flow: rain plus pumped and tank flows, with peak wastewater added unless the
			// network is rain-only. Example: Q[1] 0.5, pumped 0.02, upstream peak 0.01, Qn 0.002
			// with Kp 3 gives 0.536. Slots 2 and 3 are filled only for networks that are not
			// rain-only.
			if (TipoFognatura == (int)TipoFog.Bianca)
				tr.Q[0] = tr.Q[1] + (tr.SumQsoll + tr.Qsoll) + (tr.SumQvasca + tr.Qvasca);
			else	{
				tr.Q[0] = tr.Q[1] + (tr.SumQsoll + tr.Qsoll) + (tr.SumQvasca + tr.Qvasca) + FSumQnp + tr.Qn * tr.Kp;
				tr.Q[2] = FSumQnp + tr.Qn * tr.Kp;
				tr.Q[3] = FSumQn + tr.Qn;
			}

			/* controlli finali */
			if (!(metodo == (int)mc.InvasoK || metodo == (int)mc.Iannelli || NScaricatori != 0) || (NScaricatori > 0 && FlagCalcolaConScaricatori)) {
				if (tr.Q[0] > FQSezMax && checkLimitiSezione(tr)) {
					if (!bFlagGerarchia) 
						setError(Err.SezInsuffQmax, tr.Nome, FQSezMax.ToString("0.####") + "<" + tr.Q[0].ToString("0.####"));
					if (bFlagGerarchia && NextSezione(i))
						continue;
					setError(Err.GerarchiaInsufficiente.ToString());
				}
			}
			break;
		}

		// tm is set only in the Corrivazione branch, so other methods store 0; Corrivazione then
		// stores tm·60, in minutes.
		if (!tr.bImmissione)
			tr.tc = tm;
		tr.Sezione = sezidr.Name;
		if (!tr.bImmissione && metodo == (int)mc.Corrivazione)
			tr.tc = tm * 60;
		status |= 0;
		
		if (tr.Q[0] > FQmax)
			FQmax = tr.Q[0];
		tr.SumQn = FSumQn + tr.Qn;
		tr.SumQnp = FSumQnp + tr.Qn * tr.Kp;
		tr.Triemp = riapri * 60;
		tr.SumWo = FSumWo;
		tr.SumAc = FSumAc;
		tr.AvgPhi = FAvgPhi;

		FIntensita = tr.intensita;

		// calcolo h,V,Gr
		double q;
		// Depth, velocity and filling ratio are recomputed for every nonzero flow slot with the
		// final section.
		for (j = 0; j < 4; j++) {
			q = tr.Q[j];
			if (q != 0) {
				tr.h[j] = sezidr.gethu(q, tr.Pend);
				tr.V[j] = q / sezidr.getSigma(tr.h[j]);
				tr.Gr[j] = tr.h[j] / sezidr.getHTot();
			}
		}

		addLog("<-calcolaTratto(" + i.ToString() + ")");
	}

	/// <summary>
	/// Requires x &gt; 1 so that the logarithm argument is positive.
	/// </summary>
	double CalcolaEps(double x) {
		double r = (x - 1) / x;
		if (r <= 0)
			setError(Err.Internal);
		return 1 + (x - 1) * Math.Log((x - 1) / x);
	}

	/// <summary>
	/// Bisection for the x in [x1,x2] where CalcolaEps(x) equals n, returning 0 when the ends do
	/// not bracket n. CalcolaEps(1.001) ≈ 0.993 and CalcolaEps(10) ≈ 0.052, so with the bounds used
	/// here only n between those values gives a root. It stops when the midpoint moves by less than
	/// 0.001 percent.
	/// </summary>
	double BisezioneEps(double n, double x1, double x2) {
		int ite;
		int maxIte = MAXITE;
		double prod, errore, f1, f2, xa, xb, xm, xnew;
		double toll = 0.001;
		f1 = n - CalcolaEps(x1);
		f2 = n - CalcolaEps(x2);
		if (f1 * f2 < 0) {
			xa = x1;
			xb = x2;
			xm = (xa + xb) / 2;
			for (ite = 0; ite <= maxIte; ite++) {
				f1 = n - CalcolaEps(xa);
				f2 = n - CalcolaEps(xm);
				prod = f1 * f2;
				if (prod == 0)
					break;
				if (prod < 0)
					xb = xm;
				else if (prod > 0)
					xa = xm;
				xnew = (xa + xb) / 2;
				if (xnew == 0)
					break;
				errore = Math.Abs((xnew - xm) / xnew) * 100;
				if (errore < toll)
					break;
				xm = xnew;
			}
			return (xa + xb) / 2;
		}
		else
			return 0;
	}

	/// <summary>
	/// Records the matching pump in sollSel as a side effect.
	/// </summary>
	bool IsSollevamento(String Pic) {
		for (int i = 1; i <= Sollevamenti.Count; i++) {
			Sollevamento so = Sollevamenti[i - 1];
			if (so.Pic == Pic) {
				sollSel = so;
				return true;
			}
		}
		return false;
	}

	bool IsVascaLaminazione(String Pic) {
		for (int i = 1; i <= Vasche.Count; i++)	{
			VascaLaminazione vasca = Vasche[i - 1];
			if (vasca.Pic == Pic) {
				vascaSel = vasca;
				return true;
			}
		}
		return false;
	}

	Picchetto getPicchetto(String s) {
		foreach (Picchetto p in Picchetti)
			if (p.Nome.Equals(s))
				return p;
		return null;
	}
	public sezIdr getSezione(String SezName) {
		foreach (sezIdr s in Sezioni)
			if (s.Name.Equals(SezName))
				return s;
		return null;
	}
	/// <summary>
	/// Picks, among the upstream reaches that end at c's upstream node, the section with the
	/// highest position in Sezioni; with none it returns Sezioni[0].
	/// </summary>
	sezIdr FindFirstSezione(int c) {
	// ritorna la sezione di indice massimo tra i tratti che confluiscono nel tratto
		int maxIdx = 0;
		for (int i = 1; i <= Tratti.Count; i++)
			if (getMatrix(c, i - 1) > 0)
				if (Tratti[c].Pic1.Equals(Tratti[i - 1].Pic2)) {
					sezIdr s = getSezione(Tratti[i - 1].Sezione);
					if (!object.Equals(s, null)) {
						int idx = Sezioni.IndexOf(s);
						if (idx > maxIdx)
							maxIdx = idx;
					}
				}
		return Sezioni[maxIdx];
	}
	/// <summary>
	/// Moves the reach to the next named section in Gerarchia and updates FSezName. Example: with
	/// {"D300","D400","D500"}, a reach on D400 moves to D500, and a reach on D500 returns false. It
	/// also returns false when the next name is not a known section.
	/// </summary>
	bool NextSezione(int c) {
	// passa alla sezione successiva della gerarchia
		String nome = Tratti[c].Sezione;
		int idx = ExtStrings.indexOf(nome, Gerarchia.ToArray()) - 1;
		if (idx < Gerarchia.Count - 1) {
			String next = Gerarchia[idx + 1];
			sezIdr s = getSezione(next);
			if (!object.Equals(s, null)) {
				Tratti[c].Sezione = s.Name;
				FSezName = s.Name;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Reads V[0] and Gr[0] as they stand when it is called; callers raise a capacity error or
	/// upsize only when it returns true.
	/// </summary>
	bool checkLimitiSezione(Tratto t)	{
	// ritorna true se i limiti di progetto vengono rispettati
		if (FVmin != 0 && t.V[0] < FVmin)
			return false;
		if (FVmax != 0 && t.V[0] > FVmax)
			return false;
		if (FGrmin != 0 && t.Gr[0] < FGrmin)
			return false;
		if (FGrmax != 0 && t.Gr[0] > FGrmax)
			return false;
		return true;
	}
	/// <summary>
	/// i is 1-based. Copies the reach into the scratch fields. Before a calculation it zeroes all
	/// results and totals. Afterwards it reruns getMonte, recomputes the four flow slots with their
	/// depth, velocity and filling ratio, and folds the reach's own area, inflow, stored volume and
	/// coefficient into the upstream totals.
	/// </summary>
	void getDatiTratto(int i) {
		if (i < 1 || i > Tratti.Count)
			setError(Err.Internal.ToString());
		curTratto = i;
		tratto = Tratti[i - 1];
		FTratto = tratto.Nome;

		FPic1 = tratto.Pic1;
		FPic2 = tratto.Pic2;
		FSezName = tratto.Sezione;
		L = tratto.L;
		Pend = tratto.Pend;
		Ac = tratto.Ac;
		Phi = tratto.Phi;
		Wp = tratto.Wp;
		Tr = tratto.tr;
		Kp = tratto.Kp;
		Qn = tratto.Qn;
		QpI = tratto.QpI;
		Qsoll = tratto.Qsoll;
		Qvasca = tratto.Qvasca;
		tipoScar = tratto.tipoScar;
		if (!bIsCalc) {
			tratto.Q[0] = (tratto.Q[1] = (tratto.Q[2] = (tratto.Q[3] = 0)));
			tratto.h[0] = (tratto.h[1] = (tratto.h[2] = (tratto.h[3] = 0)));
			tratto.V[0] = (tratto.V[1] = (tratto.V[2] = (tratto.V[3] = 0)));
			tratto.Gr[0] = (tratto.Gr[1] = (tratto.Gr[2] = (tratto.Gr[3] = 0)));
			FSumQpI = (FAvgPhi = (FSumWo = (FTcMonte = (FU = (FSumAc = 0)))));
			FSumQsoll = 0;
			FSumQvasca = 0;
		}
		else {
			getMonte(i - 1);
			sezidr = getSezione(tratto.Sezione);
			if (TipoFognatura == (int)TipoFog.Bianca)
				tratto.Q[0] = tratto.Q[1] + tratto.SumQsoll + tratto.Qsoll + tratto.SumQvasca + tratto.Qvasca;
			else
				tratto.Q[0] = tratto.Q[1] + tratto.SumQsoll + tratto.Qsoll + tratto.SumQvasca + tratto.Qvasca + FSumQnp + tratto.Qn * tratto.Kp;
			tratto.Q[2] = FSumQnp + tratto.Qn * tratto.Kp;
			tratto.Q[3] = FSumQn + tratto.Qn;
			tratto.h[0] = sezidr.gethu(tratto.Q[0], tratto.Pend);
			tratto.h[1] = sezidr.gethu(tratto.Q[1], tratto.Pend);
			tratto.h[2] = sezidr.gethu(tratto.Q[2], tratto.Pend);
			tratto.h[3] = sezidr.gethu(tratto.Q[3], tratto.Pend);
			tratto.V[0] = tratto.Q[0] / sezidr.getSigma(tratto.h[0]);
			tratto.V[1] = tratto.Q[1] / sezidr.getSigma(tratto.h[1]);
			tratto.V[2] = tratto.Q[2] / sezidr.getSigma(tratto.h[2]);
			tratto.V[3] = tratto.Q[3] / sezidr.getSigma(tratto.h[3]);
			tratto.Gr[0] = tratto.h[0] / sezidr.getHTot();
			tratto.Gr[1] = tratto.h[1] / sezidr.getHTot();
			tratto.Gr[2] = tratto.h[2] / sezidr.getHTot();
			tratto.Gr[3] = tratto.h[3] / sezidr.getHTot();
			FSumAc = FSumAc + tratto.Ac;
			FSumQpI = FSumQpI + tratto.QpI;
			if (Math.Abs(FSumAc) > 1e-11)
				FU = tratto.Q[1] * 1000 / FSumAc;
			else
				FU = 0;
			FTcMonte = tratto.tc;
			FSumWo = FSumWo + sezidr.getSigma(tratto.h[1]) * tratto.L;
			if (Math.Abs(FSumAc) > 1e-11)
				FAvgPhi = (FSumPhiAc + tratto.Ac * tratto.Phi) / FSumAc;
			else
				FAvgPhi = 0;
		}
	}

	public Tratto getTratto(String Nome) {
		foreach (Tratto tr in Tratti)
			if (tr.Nome.Equals(Nome))
				return tr;
		return null;
	}
	public Tratto[] getTrattiEntranti(String NomePic) {
		List<Tratto> tratti = new List<Tratto>();
		foreach (Tratto tr in Tratti) 
			if (tr.Pic2.Equals(NomePic))
				tratti.Add(tr);
		return tratti.ToArray();
	}
	public Tratto[] getTrattiUscenti(String NomePic) {
		List<Tratto> tratti = new List<Tratto>();
		foreach (Tratto tr in Tratti) 
			if (tr.Pic1.Equals(NomePic))
				tratti.Add(tr);
		return tratti.ToArray();
	}

	/// <summary>
	/// Computed total plus Qmonte.
	/// </summary>
	public double getQTratto(String Nome) {
		Tratto tr = getTratto(Nome);
		if (tr!=null)
			return tr.Q[0] + tr.Qmonte;
		return 0;
	}


	public int getTrattiCount() {
		return Tratti.Count;
	}

	/// <summary>
	/// The index getters below take a 1-based position, unlike findTratto, which returns 0-based
	/// indices.
	/// </summary>
	public double getQnTratto(int index) {
		return Tratti[index - 1].Qn;
	}
	public double gethnTratto(int index) {
		return Tratti[index - 1].h[3];
	}
	public double getGrnTratto(int index) {
		return Tratti[index - 1].Gr[3];
	}
	public double gethnpTratto(int index) {
		return Tratti[index - 1].h[2];
	}
	public double getVnTratto(int index) {
		return Tratti[index - 1].V[3];
	}
	public double getVnpTratto(int index) {
		return Tratti[index - 1].V[2];
	}
	public point3D[] getVerticiTratto(int i) {
		List<point3D> res = new List<point3D>();
		foreach(Vertice vert in vertici)
			if(vert.link.Equals(Tratti[i - 1].Nome))
				res.Add(vert.pt);
		return res.ToArray();
	}
	public double getSumQnTratto(int index) {
		return Tratti[index - 1].SumQn;
	}
	public String getSezTratto(int index) {
		return Tratti[index - 1].Sezione;
	}
	public String getNomeSezioneTratto(int index) {
		return Tratti[index - 1].Sezione;
	}
	public double getSumQnpTratto(int index) {
		return Tratti[index - 1].SumQnp;
	}
	public double getQpTratto(int index) {
		return Tratti[index - 1].Q[1];
	}
	public double getQtotTratto(int index) {
		return Tratti[index - 1].Q[0];
	}
	public double getKinvasoTratto(int index) {
		return Tratti[index - 1].Kinvaso;
	}
	/// <summary>
	/// Always returns 0.
	/// </summary>
	public double getVminTratto(int index) {
		return 0;
	}
	public double getUTratto(int index) {
		return Tratti[index - 1].u;
	}
	public double getTcTratto(int index) {
		return Tratti[index - 1].tc;
	}
	/// <summary>
	/// Corrivazione reports tc in minutes; the other methods report riapri·60 from Triemp.
	/// </summary>
	public double getDurataCriticaTratto(int index) {
		if (metodo == (int)mc.Corrivazione)
			return Tratti[index - 1].tc;
		else
			return Tratti[index - 1].Triemp;
	}
	/// <summary>
	/// Intensity scaled by 1000.
	/// </summary>
	public double getIntensitàTratto(int index) {
		return Tratti[index - 1].intensita * 1000;
	}
	/// <summary>
	/// Upstream area stored by calcolaTratto plus the reach's own area.
	/// </summary>
	public double getSumAcTratto(int index) {
		return Tratti[index - 1].SumAc + Tratti[index - 1].Ac;
	}
	public double getZiniTratto(int index) {
		return Tratti[index - 1].zini;
	}
	public String getScaricatoreTratto(int index) {
		return Tratti[index - 1].Scaricatore;
	}
	/// <summary>
	/// Like getMonte, but the kQn kinds use the reach's own Qn instead of its wastewater sum.
	/// Example: a 30% overflow with Q[1] = 0.4 returns 0.12.
	/// </summary>
	public double getQtotscarTratto(int index) {
		Tratto tratto = Tratti[index - 1];

		if (tratto.tipoScar == (int)TipoScar.QNotaArrivo)
			return tratto.QuantitaScar;
		else if (tratto.tipoScar == (int)TipoScar.PercentualeQpArrivo)
			return tratto.QuantitaScar * tratto.Q[1] / 100;
		else if (tratto.tipoScar == (int)TipoScar.kQn)
			return tratto.QuantitaScar * tratto.Qn;
		else if (tratto.tipoScar == (int)TipoScar.Qp_kQn)
			return tratto.Q[1] - tratto.QuantitaScar * tratto.Qn;
		else
			return 0.0;
	}
	/// <summary>
	/// Area-weighted runoff coefficient over upstream and own area; with total area 0 the result is
	/// NaN.
	/// </summary>
	public double getAvgPhiTratto(int index) {
		Tratto tr = Tratti[index - 1];
		return (tr.AvgPhi * tr.SumAc + tr.Phi * tr.Ac) / (tr.SumAc + tr.Ac);
	}
	public double getWoTratto(int index) {
		Tratto tr = Tratti[index - 1];
		return tr.SumWo + tr.Wo;
	}

	//---- salva file
	public void Save(string filename) {
	}
	/// <summary>
	/// Writes one line per reach: name;Pic1;Pic2;Q[0];Qmonte;sum, with two decimals. The decimal
	/// separator follows the current culture.
	/// </summary>
	public void report(String filename, int mode) {
		StreamWriter SW=new StreamWriter(filename);
		foreach (Tratto tr in Tratti) {
			SW.WriteLine(tr.Nome + ";" + tr.Pic1 + ";" + tr.Pic2 + ";" + tr.Q[0].ToString("0.00") + ";" + tr.Qmonte.ToString("0.00") + ";" + (tr.Q[0] + tr.Qmonte).ToString("0.00"));
		}
		SW.Close();
	}
}
}
