using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace selbeZa
{
    public partial class zenlelixProfilo : zenlelixAnnotation, IZenlelixPolyline, IZenlelixObject, IGroup
    {

        IEdsCADView cadView;
        double ProgIni, FHPrf, ProgEnd, FLPrf;
        double zeppaX, zeppaY, ScostaPrf;
        zenlelixDataRow[] Picchetti, Cartiglio;
        int i_daPic, i_aPic; // indici iniziali e finali in picchetti per picchetti del tracciato scelti

        zenlelixElementoCartiglio eCrt;
        zenlelixTerritorio territorio;
        List<dataPic> datiPicchetti;

        private zenlelixObject currentElement;
        private IZenlelixPolyline currentIElement;
        public bool bIntersezioni;

        private const string catGenerale = "A) Generale";
        private const string catCartiglio = "B) Cartiglio";
        private const string catVisualizza = "C) Visualizza";
        private const string catCalcolo = "D) Calcolo";
        private const string catRiepilogo = "R) Riepilogo";

        int c;
        dataPic picPrec;
        double prog;
        zenlelixPicchettoProfilo pic_prec;
        bool bLunghezze3D;
        bool bSezioniScavo;
   
        /// <summary>
        /// i picchetti del profilo longitudinale possono presentare delle interruzioni di continuità
        /// che comportano un effetto "gradino" durante il disegno, per ovviare a ciò si imposta un parametro
        /// internao di circa 1cm di distanza fra i picchetti resi contigui
        /// </summary>
        double FHGap = 1;

        /// <summary>
        /// utilizzato su tracciati che possono avere più linee all'interno del tracciato
        /// </summary>
        int curTrattoProfilo = 1;

        public zenlelixProfilo(zenlelixComponent component) : base(component) { }

        public zenlelixProfilo(zenlelixComponent component, int index) : base(component, index) 
        {
            init();
        }

        public zenlelixProfilo(zenlelixComponent component, int index, Boolean bInit) : base(component, index) 
        {
                if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // utilizzo per essere sicuro di caricare tutti i parametri compresi quelli inseriti recenti nel defXXX.mdb
            copyFrom(component.getObject(zenlelixType()));

            // The template copy above can bring in a zero for any parameter. Each zero then
            // receives a working default, so the scales are never left at zero by this method.
            Nome = component.getNextName(zenlelixType(), "");
            if (ScalaDistanze == 0) ScalaDistanze = 2000;
            if (ScalaQuote == 0) ScalaQuote = 200;
            if (Scala == 0) Scala = 100;
            if (LIni == 0) LIni = 2.5;
            if (LCrt == 0) LCrt = 10;
            // LEnd defaults to half of LCrt; with LCrt 10 this gives 5. LCrt must therefore be set
            // first.
            if (LEnd == 0) LEnd = LCrt / 2;
            if (StartNum == 0) StartNum = 1;
            Tipo = 0;
            // Profiles stored in a .prf file are always Tipo 9, whatever Tipo was before.
            if (getExt().Equals("prf")) Tipo = 9;
        }

        /// <summary>
        /// inizializzazione dei parametri per aprire il prfofilo (aggiunge la visualizzazione e le finestre di controllo)
        /// </summary>
        public override void init()
        {
            base.init();

            datiPicchetti = new List<dataPic>();

            // The territory is looked up as object 113 with index 1.
            territorio = (zenlelixTerritorio)component.getObject(113, 1);

            if (Scala == 0) Scala = 100;

            // .prf files force Tipo 9 here too, because init can run without setDefault.
            if (getExt().Equals("prf")) Tipo = 9;
        }

        #region Identificazione
        public override String objectName() { return "Profilo"; }
        public override String objectListName() { return "Profili"; }
        public override String getName() { return Nome; }
        public override int zenlelixType() { return 5026; }
        public override int getIcon(int mode) { return 248; }
        public override bool includiInTavola() { return true; }
        
        #endregion
        #region ListView

        public override string[] getHideProperties()
        {
            // The base list is copied, so adding entries here leaves the base result unchanged.
            List<string> vl = new List<string>(base.getHideProperties());
            vl.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "X", "Y", "Z", "XLog", "YLog", "ZLog", "Piano", "rotZ" });
            if (Tipo != 2) vl.Add("FondamentalePressioni");
            else if (Tipo == 4) vl.Add("GenerazionePic");
            else if (Tipo == 9)
            {
                vl.Add("GenerazionePic");
                vl.Add("BloccoVertice");
                vl.Add("Scala");
                vl.Add("Vscavo");
                vl.Add("Vriporto");
            }

            // For .prf profiles, construction and numbering properties are hidden on top of those
            // chosen by Tipo.
            if (getExt() == "prf")
            {
                vl.Add("GenerazionePic");
                vl.Add("BloccoVertice");
                vl.Add("Scala");
                vl.Add("FondamentalePressioni");
                vl.Add("StartProg");
                vl.Add("StartNum");
                vl.Add("Stile");
                vl.Add("RisDistanze");
                vl.Add("RisQuote");
            }
            return vl.ToArray();
        }
        /// <summary>
        /// restituisce il tipo di geometria necessaria per questo prodotto
        /// </summary>
        /// <param name="viewtype">modo di visualizzazione, (p)lanimetria,(v)erticale,(a)punto</param>
        /// <returns>Sequenza dei punti necessari ad identificare la geometria di questo prodotto</returns>
        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }
        /// <summary>
        /// restituisce il lista del modi di costruzione utilizzati per la creazione di questo prodotto
        /// </summary>
        /// <param name="drawmode"> opzioni permettono di valorizzare opportuanemnte le opzioni restituite</param>
        /// <returns></returns>
        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == 0)
            {
                return new string[1] { "Crea da polilinee" };
            }
            // Drawing modes other than 0 offer no construction option.
            return null;
        }
        #endregion
        #region Stati

        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);

            // A source that is not a zenlelixProfilo makes this cast throw. A null source skips the
            // field copy.
            zenlelixProfilo par = (zenlelixProfilo)zenlelixObj;
            if (par != null)
            {
                this.ScalaDistanze = par.ScalaDistanze;
                this.ScalaQuote = par.ScalaQuote;
                this.Fondamentale = par.Fondamentale;
                this.FondamentalePressioni = par.FondamentalePressioni;
                this.LIni = par.LIni;
                this.LCrt = par.LCrt;
                this.LEnd = par.LEnd;
                this.Scala = par.Scala;
                this.StartNum = par.StartNum;
            }
        }
        #endregion
        #region Visualizzazione
        /// <summary>
        /// restituisce il nome della vista
        /// </summary>
        /// <param name="mode">serve per evitare di usare questo nome come oggetto da visualizzare nel treeview del progetto</param>
        /// <returns></returns>
        public override string getViewName(zenlelixDrawMode mode)
        {
            string viewname = component.getActiveFileName(3) + component.getActiveFileName(2);
            if (mode.drawmode == 0)
            {
                return viewname + ".Tracciato." + getName() + ".dwg";
            }
            else if (mode.drawmode == 2)
            {
                return viewname + ".Profilo." + Nome + ".dwg";
            }
            return viewname + "."+objectName()+"." + getName() + ".dwg";
        }

        public override string getLayerName(zenlelixDrawMode mode)
        {
            if (mode != null)
            {
                if (mode.drawmode == 0)
                {
                    return component.getPrefixLayer() + "TRACCIATO." + Nome;
                }
                else if (mode.drawmode == 2)
                {
                    return component.getPrefixLayer() + "PROFILO." + Nome;
                }
                else
                {
                    return base.getLayerName(mode);
                }
            }
            // Without a draw mode, the profile layer is used.
            return component.getPrefixLayer() + "PROFILO." + Nome;
        }

        public override object getViewOptionObject(IEdsView view)
        {
            if (view.getTypeView() == 1)
            {
                return new zenlelixProfilo.ViewOption(component, this);
            }
            return null;
        }

        public override Double[] getBounds(zenlelixDrawMode mode)
        {
            if (mode.drawmode == 0)
            {
                return getBoundsTracciato();
            }
            else if (mode.drawmode == 2)
            {
                return getBoundsProfilo();
            }
            // Only plan (0) and profile (2) views have bounds; other modes return null.
            return null;
        }

        public override zenlelixRifInfo getChildRif(zenlelixObject elem)
        {
            zenlelixRifInfo ri = new zenlelixRifInfo(0, 0, 0, 1, 0);
            // Drawing units per metre along the route. A ScalaDistanze of 2000 gives 1/2000*100 =
            // 0.05.
            ri.sc = 1 / ScalaDistanze * 100;
            // The x origin lies after the initial margin and the title block. With LIni 2.5, LCrt
            // 10 and ProgIni 0, the origin is 12.5. An element at progressive 200 then lands at
            // 12.5 + 200*0.05 = 22.5.
            ri.x = LIni + LCrt + (ProgIni / ScalaDistanze * 100);
            ri.sc2 = 1 / ScalaQuote * 100;
            // Elevations are measured from Fondamentale and scaled by ScalaQuote; a ScalaQuote of
            // 200 gives 0.5 units per metre.
            ri.y = getHCrt() - (Fondamentale / ScalaQuote * 100);
            // Slot 1, the running distance before the element, sets the element's x offset.
            Double[] prog = getProgElem(elem);
            ri.x += prog[1] * ri.sc;
            ri.alfa = getAlphaElem(elem);
            return ri;
        }

        public override string getLabelCoords(zenlelixDrawMode mode, Double x, Double y)
        {
            if (mode.drawmode == 2)
            {
                // ProgIni is reset to zero here before the inverse conversion. The value stays
                // zero afterwards for every other user, getChildRif included.
                ProgIni = 0;
                double prg = invPrfX(x);
                double quo = invPrfY(y);
                return "[" + prg.ToString("0.##") + "," + quo.ToString("0.##") + "]";
            }
            return "";
        }

        public override List<string> getViewMode(int drawmode)
        {
            List<string> vl = new List<string>();
            if (drawmode == 2)
            {
                if (zenlelixComponent.bRealTime) vl.Add("Real time");
                if (zenlelixComponent.bAmbienteSimulazione) vl.Add("Simulazione");
            }

            // "Modello" is offered only together with at least one other mode. Without one, null
            // is returned.
            if (vl.Count > 0)
            {
                vl.Insert(0, "Modello");
                return vl;
            }
            return null;
        }
        #endregion
        #region Import / Export

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "Profili (Nome;ScalaX;ScalaY;Fond;Elementi)|*.csv;*.dat;*.txt";
        }

        /// <summary>
        /// importa profili da file 
        /// </summary>
        /// <param name="filename"></param>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
            {
                return false;
            }
            FileInfo fi = new FileInfo(filename);
            Double totString = fi.Length;
            StreamReader sr = new StreamReader(filename);
            String txtline = sr.ReadLine();
            int cont = 0;

            // Each useful line reads Nome;ScalaX;ScalaY;Fond;Elementi, and either ',' or ';' may
            // separate the fields. Blank lines and lines starting with '#' are skipped.
            while (txtline != null)
            {
                if (txtline.Equals("") || txtline[0] == '#')
                {
                    txtline = sr.ReadLine();
                    continue;
                }

                string[] apv = txtline.Split(new char[] { ',', ';' });

                // Lines with fewer than five fields are ignored without creating anything.
                if (apv.Length >= 5)
                {
                    string sNome = apv[0];
                    double sScalaX = 2000;
                    double sScalaY = 200;
                    double sFond = 0;
                    string sElementi = "";

                    // The fifth field lists element names separated by spaces. If it has none, no
                    // profile is created for that line.
                    string[] sList = apv[4].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (sList == null || sList.Length == 0)
                    {
                        txtline = sr.ReadLine();
                        continue;
                    }
                    int ot_type= 0;
                    // tipo di elemento a livello di profilo longitudinale
                    if (Tipo == 1) ot_type=115; // tracciati planimetrici
                    else if (Tipo == 2) ot_type=124;  // profili verticali
                    else if (Tipo == 3) ot_type=127;  // grafici pressioni
                                          
                    // When Tipo is not 1, 2 or 3, reading stops at the first valid line. Nothing
                    // is imported, yet the method still returns true.
                    if (ot_type == 0) break;
                    // scansione elementi
                    for (int j = 1; j <= sList.Length; j++)
                    {
                        // Names are looked up one by one. Names that match no object of the chosen
                        // type are dropped, and the rest keep the file's order.
                        zenlelixObject oe = component.getObject(ot_type, "Nome", sList[j-1]); // tracciato o profilo
                        if (oe != null)
                        {
                            if (!sElementi.Equals("")) sElementi += ";";
                            sElementi +=oe.getLink();
                        }
                    }

                    Double.TryParse(apv[1],out sScalaX);
                    Double.TryParse(apv[2],out sScalaY);
                    Double.TryParse(apv[3],out sFond);
                    
                    
                    // A profile is created even when none of the names resolved, in which case its
                    // element list is empty.
                    zenlelixProfilo prfelem= add(component, Tipo, sNome, sElementi);
                    prfelem.ScalaDistanze = sScalaX;
                    prfelem.ScalaQuote = sScalaY;
                    prfelem.Fondamentale = sFond;
                  
                    // The progress label shows how many profiles have been created so far.
                    component.executeProcessLabel = (cont + 1).ToString();
                    cont++;
                }

                txtline = sr.ReadLine();
            }
            sr.Close();
            return true;
        }
        #endregion
        #region Tooltip

        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            string text = "";

            if (drawmode.drawmode == 0)
            {
                text = objectName() + "." + Nome;
                // A non-empty Descrizione replaces the name in the tooltip.
                if (!Descrizione.Equals("")) text = Descrizione;
            }
            else if (drawmode.drawmode == 2)
            {
                // While an element is current, its link name is shown, and Descrizione is not
                // used.
                if (currentElement != null)
                    text = objectName() + "." + Nome + "(" + currentElement.getLinkName()+")";
                else
                {
                    text = objectName() + "." + Nome;
                    if (!Descrizione.Equals("")) text = Descrizione;

                }

                // The length and volume lines appear only when their values are positive.
                if (Lunghezza > 0)
                {
                    text+="\nL="+ExtConvert.ToString(Lunghezza);
                }

                if (Vscavo > 0)
                {
                    text += "\nScavo=" + ExtConvert.ToString(Vscavo)+" mc";
                }
                if (Vriporto > 0)
                {
                    text += "\nRiporto=" + ExtConvert.ToString(Vriporto)+" mc"; ;
                }
            }
            else if (drawmode.drawmode == 3)
            {
                if (currentElement != null)
                    text = objectName() + "." + Nome + "(" + currentElement.getLinkName() + ")";
                else
                {
                    text = objectName() + "." + Nome;
                    if (!Descrizione.Equals("")) text = Descrizione;
                }
                if (Lunghezza > 0)
                {
                    text += "\nL=" + ExtConvert.ToString(Lunghezza);
                }
                if (Vscavo > 0)
                {
                    text += "\nScavo=" + ExtConvert.ToString(Vscavo) + " mc";
                }
                if (Vriporto > 0)
                {
                    text += "\nRiporto=" + ExtConvert.ToString(Vriporto) + " mc"; ;
                }
            }
            return text;
        }

        public override string getTooltipInfinityLine(zenlelixDrawMode drawmode, string mode, double x, double y)
        {
            // "-" is a horizontal line and shows only the elevation. "|" is a vertical line and
            // shows only the progressive. Any other mode shows both.
            if (mode.Equals("-")) //orizzontale
            {
                return "Quota: " + Math.Round(invPrfY(y), 2).ToString() + "m";
            }
            if (mode.Equals("|")) //verticale
            {
                return "Prog: " + Math.Round(invPrfX(x), 2).ToString() + "m";
            }
            return "Prog: " + Math.Round(invPrfX(x), 2).ToString() + "m"
                    + " Quota: " + Math.Round(invPrfY(y), 2).ToString() + "m";
        }
        #endregion

        public override double getLunghezza(int drawmode)
        {
            double l = 0;
            // Tipo 0 uses the base length. Every other type sums the lengths of the listed
            // elements, each of which must be a zenlelixProduct.
            if (Tipo == 0)
            {
               return base.getLunghezza(drawmode);
            }
            
            zenlelixObject[] eList = getObjects();
            if (eList != null && eList.Length > 0)
            {
                foreach (zenlelixObject o in eList)
                {
                    l += ((zenlelixProduct)o).getLunghezza(drawmode);
                }
            }

            return l;
        }

        #region funzioni miste 

        /// <summary>
        /// restituisce il numero d'ordine dell'elemento nel profilo
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public int getPos(zenlelixProduct elem)
        {
            zenlelixObjectInSelection[] sel=getElements();
            if (sel != null)
            {
                // The position counts from 1, and 0 means the element is not in the list.
                for (int i = 1; i <= sel.Length; i++)
                {
                    if (sel[i-1].getLink().Equals(elem.getLink())) return i;
                }
            }
            return 0;
        }

        public void insertElement(int pos, zenlelixObjectInSelection e)
        {
            List<zenlelixObjectInSelection> el = new List<zenlelixObjectInSelection>();

            el.AddRange(Elementi);
            // pos counts from 1, and pos = count+1 appends. Values outside 1..count+1 make
            // List.Insert throw.
            el.Insert(pos-1, e);

            saveElements(el.ToArray());
        }

        public void addElement(zenlelixObjectInSelection e)
        {
            List<zenlelixObjectInSelection> el = new List<zenlelixObjectInSelection>();

            el.AddRange(Elementi);
            el.Add(e);

            saveElements(el.ToArray());
        }

        public void saveElements(zenlelixObjectInSelection[] list)
        {
            this.Elementi = list;
        }

        public zenlelixObjectInSelection[] getElements()
        {
            return Elementi;
        }

        /// <summary>
        /// restituisce l'elenco degli oggetti nel profilo
        /// </summary>
        /// <returns></returns>
        public zenlelixObject[] getObjects()
        {
            zenlelixObjectInSelection[] sel = getElements();
            if (sel != null)
            {
                List<zenlelixObject> vl = new List<zenlelixObject>();
                foreach (zenlelixObjectInSelection o in sel)
                {
                    vl.Add(o.getZenlelixObject(component));
                }
                // An empty selection gives null rather than an empty array.
                if (vl.Count > 0) return vl.ToArray();
            }
            return null;
        }

        /// <summary>
        /// rimuove dall'elenco il c-esimo oggetto (c da 1)
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool remove(int c)
        {
            // The raw "Elementi" string is edited here, and c counts from 1. Split always returns
            // at least one entry, so an empty list is rewritten as an empty string.
            string value = this.getVarS("Elementi");
            string[] apv = value.Split(new char[] { ';' });
            if (!Object.Equals(apv, null) && apv.Length > 0)
            {
                value = "";
                for (int i = 1; i <= apv.Length; i++)
                {
                    // A value of c outside 1..count removes nothing, but the list is still
                    // rewritten and true is returned.
                    if (i != c)
                    {
                        if (!value.Equals("")) value += ";";
                        value += apv[i - 1];
                    }
                }
                this.setVar("Elementi", value);
                return true;
            }
            return false;
        }
        /// <summary>
        /// scambia rispetto al precedente
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool up(int c)
        {

            string value = this.getVarS("Elementi");
            string[] apv = value.Split(new char[] { ';' });
            if (!Object.Equals(apv, null) && apv.Length > 0)
            {
                // The first entry cannot move up, so c must lie in 2..count or false is returned.
                // For example, c = 3 swaps entries 2 and 3.
                if (c >= 2 && c <= apv.Length)
                {
                    String s = apv[c - 2];
                    apv[c - 2] = apv[c - 1];
                    apv[c - 1] = s;
                }
                else return false;

                value = "";
                for (int i = 1; i <= apv.Length; i++)
                {
                    if (!value.Equals("")) value += ";";
                    value += apv[i - 1];
                }
                this.setVar("Elementi", value);
            }
            return true;
        }
        /// <summary>
        /// scambia rispetto al successivo
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public bool down(int c)
        {

            string value = this.getVarS("Elementi");
            string[] apv = value.Split(new char[] { ';' });
            if (!Object.Equals(apv, null) && apv.Length > 0)
            {
                // The last entry cannot move down, so c must lie in 1..count-1. For example, c = 1
                // swaps entries 1 and 2.
                if (c >= 1 && c < apv.Length)
                {
                    String s = apv[c];
                    apv[c] = apv[c - 1];
                    apv[c - 1] = s;
                }
                else return false;

                value = "";
                for (int i = 1; i <= apv.Length; i++)
                {
                    if (!value.Equals("")) value += ";";
                    value += apv[i - 1];
                }
                this.setVar("Elementi", value);
            }
            return true;
        }

        /// <summary>
        /// la selezione deve essere fatta in modo che siano ammessi solo oggetti del tipo indicato
        /// </summary>
        /// <param name="selection"></param>
        public virtual void setElements(string selection)
        {
            if (selection == null) return;
            string[] list = selection.Split(new char[] { ';' });
            if (list.Length == 0) return;
            List<int> f = getFilter();
            if (f == null) return;
            // Every link must have a type accepted by getFilter. A single link of the wrong type
            // discards the whole selection silently, and a null filter rejects everything.
            for (int i = 1; i <= list.Length; i++)
            {
                zenlelixObjectLink ol = new zenlelixObjectLink(list[i - 1]);
                if (!f.Contains(ol.ot_type)) return;
            }
            this.setVar("Elementi", selection);
        }

        /// <summary>
        /// imposta gli elementi del territorio
        /// </summary>
        /// <param name="selection"></param>
        public virtual void setElementsT(string selection)
        {
            if (selection == null) return;
            string[] list = selection.Split(new char[] { ';' });
            if (list.Length == 0) return;
            List<int> f = getFilterT();
            if (f == null) return;
            // The same all-or-nothing check applies here against getFilterT, and the result is
            // stored in ElementiT.
            for (int i = 1; i <= list.Length; i++)
            {
                zenlelixObjectLink ol = new zenlelixObjectLink(list[i - 1]);
                if (!f.Contains(ol.ot_type)) return;
            }
            this.setVar("ElementiT", selection);
        }

        /// <summary>
        /// tipi di elementi cad ammessi dai componenti
        /// </summary>
        /// <returns></returns>
        virtual public int[] getElemTypes()
        {
            return new int[] { 115, 124, 127, 192, 171, 1106, 1002 };
        }

        /// <summary>
        /// tipi di elementi associabili agli elemneti cad perchè aggiunti a campi dinamici
        /// </summary>
        /// <returns></returns>
        virtual public int[] getInternalElemTypes()
        {
            return new int[] { 116, 143, 151, 152, 153, 148, 173, 174 };
        }

        /// <summary>
        /// verifica se l'elemento è nel profilo il blocco testo deve corrispondere al tipo di profilo (varia il simbolo)
        /// </summary>
        /// <param name="?"></param>
        public Boolean isElemProfilo(zenlelixObject obj)
        {
            foreach (zenlelixObjectInSelection o in Elementi)
            {
                // An element matches only when both its type and its ID match.
                if (o.ot_type == obj.zenlelixType() && o.objID == obj.ID) return true;
            }
            return false;
        }

        /// <summary>
        /// verifica se l'elemento è nel profilo il blocco testo deve corrispondere al tipo di profilo (varia il simbolo)
        /// </summary>
        /// <param name="?"></param>
        public Boolean isElemProfilo(int ot_type, int ID)
        {
            foreach (zenlelixObjectInSelection o in Elementi)
            {
                if (o.ot_type == ot_type && o.objID == ID) return true;
            }
            return false;
        }

        /// <summary>
        /// restituisce l'elemento precedente lito del profilo
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public zenlelixObject getPrecElemento(zenlelixObject obj)
        {
            for (int i = 1; i <= Elementi.Length; i++)
            {
                zenlelixObjectInSelection o = Elementi[i - 1];
                if (o != null && o.ot_type == obj.zenlelixType() && o.objID == obj.ID)
                {
                    // The first element has no predecessor, so null is returned. Null is also
                    // returned when the object is not in the list.
                    if (i > 1)
                    {
                        o = Elementi[i - 2];
                        return component.getObject(o.ot_type, "ID", Convert.ToString(o.objID));
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// restituisce l'elemento successivo lito del profilo
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public zenlelixObject getSuccElemento(zenlelixObject obj)
        {
            for (int i = 1; i <= Elementi.Length; i++)
            {
                zenlelixObjectInSelection o = Elementi[i - 1];
                if (o != null && o.ot_type == obj.zenlelixType() && o.objID == obj.ID)
                {
                    // The last element has no successor, so null is returned.
                    if (i < Elementi.Length)
                    {
                        o = Elementi[i];
                        return component.getObject(o.ot_type, "ID", Convert.ToString(o.objID));
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// restituisce la progressiva iniziale dell'ellemento utilizzando gli stessi criteri di getPrgElem()
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public double getProgIni(zenlelixObject elem)
        {
            double prg = 0;

            // The starting progressive is the sum of getLunghezza(0) of the elements before elem.
            // Both the first element and an element not in the list give 0.
            foreach (zenlelixObject o in getObjects())
            {
                if (o.isEqual(elem)) return prg;

                prg += ((zenlelixProduct)o).getLunghezza(0);
            }
            return 0;
        }

        /// <summary>
        /// restituisce un array di 2 valori double contenenti la progressiva riferita all'inizio e al termine dell'elemento argomento
        /// ottenuta sommando le lunghezze degli elementi che precedono l'elemento, 
        /// in precedenza valutando la coerenza fra i diversi punti di collegamento l'ultimo elemento: sx di E o R, dx di E o dR
        /// se il profilo inizia in E1 il valore riferito alla parte sx di E e R non viene considerato
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public double[] getProgElem(zenlelixObject elem)
        {
            // Two progressives are returned. Slot 0 starts at StartProg; slot 1 is slot 0 plus the
            // lengths of the listed elements that come before the matched element. For example,
            // with StartProg 0 and two earlier elements of 120 and 80, slot 1 is 200.
            double[] prg = new double[2];
            prg[1] = prg[0] = StartProg;

            // forma di ricerca di elem modificata per verficare se sia un elmeento il cui riferimento è all'interno del campo Link
            // di un altro elemento e non di per se stesso
            zenlelixObject elemComponent = null;
            // Elements of a CAD type are located directly. Internal types are resolved through
            // their Link field to the profile element that carries them.
            if (getElemTypes().Contains(elem.zenlelixType())) elemComponent = elem;
            else if (getInternalElemTypes().Contains(elem.zenlelixType()))
            {
                // A non-empty LinkPos marks a direct child, so its single Link names the owning
                // element.
                if (!elem.getVarS("LinkPos").Equals("")) // solo il figlio diretto contiene la variabile LinkPos
                {
                    elemComponent = zenlelixObjectLink.getZenlelixObject(component, elem.getVarS("Link"));
                }
                else
                {
                    string vln = elem.getVarS("Link");
                    if (!vln.Equals(""))
                    {
                        // Link can hold several links separated by ';'. Only the first one that
                        // points to an element of this profile is used.
                        foreach (string link in vln.Split(new char[] { ';' }))
                        {
                            zenlelixProduct oElem = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, link);
                            string pos = zenlelixObjectLink.getPos(component, link);
                            if (oElem != null && isElemProfilo(oElem))
                            {
                                elemComponent = oElem;
                                // When the link position is "E", the owning element's full length
                                // is added to the start, so the object sits at that element's end
                                // rather than its start.
                                if (!pos.Equals("E")) break;
                                prg[0] += zenlelixRappresentazioneMultiLinea.getLunghezza(oElem, bLunghezze3D);
                                break;
                            }
                        }
                    }
                }
            }

            // The pair -1000, -1000 means the object cannot be placed in this profile. Callers
            // must test for it before using the values.
            if (elemComponent == null) return new double[] { -1000, -1000 };

            prg[1] = prg[0];
            foreach (zenlelixObjectInSelection o in Elementi)
            {
                zenlelixObject eObj = o.getZenlelixObject(component);

                if (eObj != null)
                {
                    // The loop stops at the matched element, so only elements listed before it are
                    // summed.
                    if (eObj.isEqual(elemComponent)) break;
                    // Only CAD element types that implement IZenlelixPolyline add length. Other
                    // entries and unresolved links add nothing.
                    if (getElemTypes().Contains(eObj.zenlelixType()))
                    {
                        IZenlelixPolyline ipElem = eObj as IZenlelixPolyline;
                        if (ipElem != null)
                        {
                            prg[1] += ipElem.getLunghezza(true);
                        }
                    }

                }
            }

            return prg;
        }

        /// <summary>
        /// restituisce l'angolo di rotazione dell'elemento nel profilo, sempre pari a 0
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public double getAlphaElem(zenlelixObject elem)
        {
            // Elements are always drawn unrotated in the profile.
            double alpha = 0;
            return alpha;
        }

        /// <summary>
        /// restituisce l'elemento in cui è contenuta la progressiva data nel profilo o null
        /// se la progressiva non valida
        /// </summary>
        /// <param name="global_prog"></param>
        /// <param name="local_prog"></param>
        /// <returns></returns>
        public zenlelixObject getElemByProg(double global_prog, out double local_prog)
        {
            double lastPrg = 0;
            local_prog = 0;
            zenlelixObject elem = null;
            // NB i valori prg di inizio profilo e di tutti i picchetti che non siano elementi non fanno parte dell'elente
            // dato che l'ultimo valore non nullo che si incontra è quello in cui è contenuta la progressiva
            // si passerà sempre alla iterazione del ciclo for dando cio' luogo a risultato corretto
            for (int j = 1; j <= Elementi.Length; j++)
            {
                zenlelixObject ec = Elementi[j - 1].getZenlelixObject(component);
                // IsSubclassOf is false for zenlelixProduct itself, so only derived product types
                // are counted.
                if (ec != null && ec.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixProduct")))
                {
                    double prg = Math.Round(((zenlelixProduct)ec).getLunghezza(0), 2);
                    // The test uses >=, so a progressive lying exactly on a boundary belongs to
                    // the earlier element. With lengths 50 and 30, a global value of 50 gives the
                    // first element with local 50, and 60 gives the second element with local 10.
                    if (lastPrg + prg >= global_prog)
                    {
                        local_prog = global_prog - lastPrg;
                        return ec;
                    }
                    else
                    {
                        lastPrg += prg;
                    }
                }
            }
            // Past the total length this is null, and local_prog stays 0.
            return elem;
        }

        #endregion
        #region utilty



        private zenlelixObjectInSelection[] decodeElements(string s)
        {
            if (s.Equals("")) return null;

            string[] list = s.Split(new char[] { ';' });
            if (list == null || list.Length == 0) return null;

            zenlelixObjectInSelection[] elements = new zenlelixObjectInSelection[list.Length];
            for (int j = 1; j <= list.Length; j++)
            {
                // A "0" entry keeps its slot as null, so the positions of the other elements are
                // preserved.
                if (list[j - 1].Equals("0"))
                {
                    elements[j - 1] = null;
                }
                else
                {
                    // Entries are expected as type.ID. Entries in another shape, or whose object
                    // is not found, also stay null.
                    string[] sep = list[j - 1].Split(new char[] { '.' });
                    if (sep.Length == 2)
                    {
                        // Convert.ToInt32 throws FormatException if either part is not an integer.
                        int ot_type = Convert.ToInt32(sep[0]);
                        int oid = Convert.ToInt32(sep[1]);
                        zenlelixObject work = component.getObject(ot_type, "ID", Convert.ToString(oid));
                        if (Object.Equals(work, null))
                        {
                            // coincidenti metodi
                            if (ot_type == 208 && component.cmpTipologie != null)
                            {
                                work = component.cmpTipologie.getObject(ot_type, "ID", Convert.ToString(oid));
                            }
                        }
                        if (!Object.Equals(work, null))
                        {
                            elements[j - 1] = new zenlelixObjectInSelection(work.objectName() + "." + work.getName(), ot_type, oid, 0);
                        }
                    }
                }
            }
            return elements;
        }

        private string encodeElements(zenlelixObjectInSelection[] elements)
        {
            string r = "";
            for (int j = 1; j <= elements.Length; j++)
            {
                if (elements[j - 1] != null)
                {
                    r += elements[j - 1].getLink();
                }
                else
                {
                    // Null slots are written back as "0", so decode and encode keep the same
                    // number and order of entries.
                    r += "0";
                }
                if (j < elements.Length) r += ";";
            }
            return r;
        }
        #endregion
    }
}
