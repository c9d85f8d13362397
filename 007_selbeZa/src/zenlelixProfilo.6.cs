using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.IO;

using Microsoft.Win32;
using System.Drawing.Design;

using Newtonsoft.Json;
using DocumentFormat.OpenXml.Drawing;

namespace selbeZa
{
    public partial class csiProfilo : csiAnnotation, ICsiPolyline, ICsiObject, IGroup
    {
        const string catGenerale = "A) Generale";
        const string catCartiglio = "B) Cartiglio";
        const string catVisualizza = "C) Visualizza";
        const string catCalcolo = "D) Calcolo";
        const string catRiepilogo = "R) Riepilogo";

        int c;
        double prog;

//      CICLO
        IEdsCADView cadView = null;
        double ProgIni = 0.0;
        double FHPrf = 0.0, FHGap = 1.0;
        double ProgEnd = 0.0;
        double FLPrf = 0.0;

        double zeppaX = 0.0, zeppaY = 0.0;
        double ScostaPrf = 0.0;
 
        csiDataRow[] Picchetti = null;
        csiDataRow[] Cartiglio = null;
        int i_daPic = 0;
        int i_aPic = 0;
        int curTrattoProfilo = 1;
        csiElementoCartiglio eCrt = null;
        csiTerritorio territorio = null;

        List<dataPic> datiPicchetti = null;

        csiObject currentElement = null;
        ICsiPolyline currentIElement = null;
        public bool bIntersezioni = false;
        
        //  init : carica i dati e assegna i valori default e i valori salvati
        public csiProfilo(csiComponent component) : base(component) { }

        public csiProfilo(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiProfilo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit)
                init();
        }

        dataPic picPrec = null;
        csiPicchettoProfilo pic_prec = null;
        
        bool bLunghezze3D = false;

        public override void setDefault()
        {
            base.setDefault();

            //  CARICA DATI dal modello
            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "");
        //  carica ext di default
            if (ScalaDistanze == 0) { ScalaDistanze = 2000; }
            if (ScalaQuote == 0) { ScalaQuote = 200; }
            if (Scala == 0) { Scala = 100; }
            if (LIni == 0) LIni = 2.5;
            if (LCrt == 0) LCrt = 10;
            if (LEnd == 0) LEnd = LCrt/2;
            if (StartNum == 0) StartNum = 1;

            Tipo = 0;
            if (getExt().Equals("prf")) Tipo = 9;
        }

        public override void init()
        {
            base.init();

            datiPicchetti = new List<dataPic>();
            territorio = (csiTerritorio)component.getObject((int)enumObjectType.OTTerritorio, 1);

            if (Scala == 0) Scala = 100;

            if (getExt().Equals("prf")) Tipo = 9;
        }

        public override string objectName()
        {
            return "Profilo";
        }

        public override string objectListName()
        {
            return "Profili";
        }

        public override string getName()
        {
            return Nome;
        }

        public override int csiType()
        {
            return (int)enumObjectType.OTProfilo;
        }

        public override int getIcon(int mode)
        {
            return (int)enumIcons.iProfilo;
        }

        public override bool includiInTavola()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            List<string> nomiNascosti = new List<string>(base.getHideProperties());
            nomiNascosti.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento" , "Disabilitato", 
                                                    "X", "Y", "Z", "XLog", "YLog", "ZLog", "Piano", "rotZ" });

            if (Tipo != 2) nomiNascosti.Add("FondamentalePressioni");
            else if (Tipo == 4) nomiNascosti.Add("GenerazionePic");
            else if (Tipo == 9) nomiNascosti.AddRange(new string[] { "GenerazionePic", "BloccoVertice", "Scala", "Vscavo", "Vriporto" });
            if (getExt() == "prf") nomiNascosti.AddRange(new string[] { "GenerazionePic", "BloccoVertice", "Scala", "FondamentalePressioni", "StartProg", "StartNum", "Stile", "RisDistanze", "RisQuote" });

            return nomiNascosti.ToArray();
        }

        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }

        public override string[] getNewObjectList(int drawmode)
        {
            if (drawmode == (int)enumDrawMode.DMTracciato)
                return new string[] { "Crea da polilinee" };
            else
                return null;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiProfilo csiOb = (csiProfilo)csiObj;
            if (csiOb != null)
            {
                ScalaDistanze = csiOb.ScalaDistanze;
                ScalaQuote    = csiOb.ScalaQuote;
                Fondamentale  = csiOb.Fondamentale;
                FondamentalePressioni = csiOb.FondamentalePressioni;
                LIni = csiOb.LIni;
                LCrt = csiOb.LCrt;
                LEnd = csiOb.LEnd;
                Scala = csiOb.Scala;
                StartNum = csiOb.StartNum;
            }
        }

        public override string getViewName(csiDrawMode mode)
        {
            string path = component.getActiveFileName((int)enumAFN.FNDir) + component.getActiveFileName((int)enumAFN.FNNameDir);
            if (mode.drawmode == (int)enumDrawMode.DMTracciato)
                return path + ".Tracciato." + getName() + ".dwg";
            else 
            if (mode.drawmode == (int)enumDrawMode.DMProfilo)
                return path + ".Profilo." + Nome + ".dwg";
            else
                return path + "." + objectName() + "." + getName() + ".dwg";
        }

        public override string getLayerName(csiDrawMode mode)
        {
            if (mode != null)
            {
                if (mode.drawmode == (int)enumDrawMode.DMTracciato)
                    return component.getPrefixLayer() + enumLayerName.TRACCIATO + "." + Nome;
                else 
                if (mode.drawmode == (int)enumDrawMode.DMProfilo)
                    return component.getPrefixLayer() + enumLayerName.PROFILO + "." + Nome;
                else
                    return base.getLayerName(mode);
            }
            else
                return component.getPrefixLayer() + enumLayerName.PROFILO + "." + Nome;
        }

        public override object getViewOptionObject(IEdsView view)
        {
            if (view.getTypeView() == (int)enumTypeView.viewCAD)
                return new ViewOption(component, this);
            return null;
        }

        bool bSezioniScavo = false;

        public override double[] getBounds(csiDrawMode mode)
        {
            if (mode.drawmode == (int)enumDrawMode.DMTracciato)
                return getBoundsTracciato();
            else 
            if (mode.drawmode == (int)enumDrawMode.DMProfilo)
                return getBoundsProfilo();
            else
                return null;
        }

   
        public override csiRifInfo getChildRif(csiObject elem)
        {
            csiRifInfo rif = new csiRifInfo(0,0,0,1,0);

            rif.sc = 1 / ScalaDistanze * 100;
            rif.x = LIni + LCrt + ProgIni / ScalaDistanze * 100;
            rif.sc2 = 1 / ScalaQuote * 100;
            rif.y = getHCrt() - Fondamentale / ScalaQuote * 100;

            double progE = getProgElem(elem)[1];

            rif.x += progE * rif.sc;

            rif.alfa = getAlphaElem(elem);
            return rif;
        }

#if !MOBILE
        public override string getLabelCoords(csiDrawMode mode, double x, double y)
        {
        //  calcola XPrf, YPrf dai valori X, Y (layout x, y)
            if (mode.drawmode == (int)enumDrawMode.DMProfilo)
            {
                ProgIni = 0;
                double XPrf = invPrfX(x);
                double YPrf = invPrfY(y);
                return "[" + XPrf.ToString("0.##") + "," + YPrf.ToString("0.##") + "]";
            }
            return "";
        }
#endif

        public override List<string> getViewMode(int drawmode)
        {
            List<string> listV = new List<string>();

            if (drawmode == (int)enumDrawMode.DMProfilo && csiComponent.bRealTime) listV.Add("Real time");
            if (drawmode == (int)enumDrawMode.DMProfilo && csiComponent.bAmbienteSimulazione) listV.Add("Simulazione");

            if (listV.Count > 0)
            {
                listV.Insert(0, "Modello");
                return listV;
            }
            else
                return null;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "Profili (Nome;ScalaX;ScalaY;Fond;Elementi)|*.csv;*.dat;*.txt";
        }

        public override bool loadExternalData(string filename)
        {
        //  verifica il file
            if (!System.IO.File.Exists(filename)) return false;

            System.IO.FileInfo fi = new System.IO.FileInfo(filename);
            long fin = fi.Length;

        //  apre il file in lettura
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);

        //  legge la prima riga e verifica se è vuota 
            string line = sr.ReadLine();

            int nDone = 0;
            while (!Object.Equals(line, null))
            {
                if (line.Equals("") || line[0] == (char)'#')
                {
                    line = sr.ReadLine();
                    continue;
                }

            //  righe non vuote in prima posizione
                string[] tokens = line.Split(new char[] { ',', ';' });
                if (tokens.Length < 5)
                {
                    line = sr.ReadLine();
                    continue;
                }

            //  recupero dei parametri principali
            //    nome          
                string NomeP = tokens[0];
            //    scala x          
                double ScalaX = 2000.0;
            //    scala y          
                double ScalaY = 200.0;
            //    fondamentale          
                double Fond = 0.0;
            //    elementi           
                string Elem = "";

                string[] splitEL = tokens[4].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (splitEL == null || splitEL.Length == 0)   
                {
                    line = sr.ReadLine();
                    continue;
                }

                int ot_elem = 0;
                if (Tipo == 1) ot_elem = (int)enumObjectType.OTCondotta_Nuovo;
                else if (Tipo == 2) ot_elem = (int)enumObjectType.OTCondottaInProgetto;
                else if (Tipo == 3) ot_elem = (int)enumObjectType.OTCondottaSimulazione;
                if (ot_elem == 0) break;
                for(int i = 1; i <= splitEL.Length; i++)
                {
                    csiObject el = component.getObject(ot_elem, "Nome", splitEL[i - 1]);
                    if (el != null)
                    {
                        if (!Elem.Equals("")) Elem += ";";
                        Elem += el.getLink();
                    }
                }

                double.TryParse(tokens[1], out ScalaX);
                double.TryParse(tokens[2], out ScalaY);
                double.TryParse(tokens[3], out Fond);

            //  definisce e aggiunge
                csiProfilo p = (csiProfilo)add(component, Tipo, NomeP, Elem);
                p.ScalaDistanze = ScalaX;
                p.ScalaQuote = ScalaY;
                p.Fondamentale = Fond;
            //  visualizza il messaggio nell'html
                component.executeProcessLabel = (nDone + 1).ToString();
                nDone++;

                line = sr.ReadLine();
            }

            sr.Close();

            return true;
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            string tt = "";

            if (drawmode.drawmode == (int)enumDrawMode.DMTracciato)
            {
                tt = objectName() + "." + Nome;
                if (! Descrizione.Equals("")) tt = Descrizione;
            }

            if (drawmode.drawmode == (int)enumDrawMode.DMProfilo) //profilo
            {
                if (currentElement != null)
                    tt = objectName() + "." + Nome + "(" + currentElement.getLinkName() + ")";
                else
                {
                    tt = objectName() + "." + Nome;
                    if (!Descrizione.Equals("")) tt = Descrizione;
                }

                if (Lunghezza > 0)
                    tt += "\nL=" + ExtConvert.ToString(Lunghezza);                    
                if (Vscavo > 0) tt += "\nScavo=" + ExtConvert.ToString(Vscavo) + " mc";
                if (Vriporto > 0) tt += "\nRiporto=" + ExtConvert.ToString(Vriporto) + " mc";
            }

            if (drawmode.drawmode == (int)enumDrawMode.DMProfiloEdit)
            {
                if (currentElement != null)
                    tt = objectName() + "." + Nome + "(" + currentElement.getLinkName() + ")";
                else
                {
                    tt = objectName() + "." + Nome;
                    if (!Descrizione.Equals("")) tt = Descrizione;
                }

                if (Lunghezza > 0)
                    tt += "\nL=" + ExtConvert.ToString(Lunghezza);
                if (Vscavo > 0) tt += "\nScavo=" + ExtConvert.ToString(Vscavo) + " mc";
                if (Vriporto > 0) tt += "\nRiporto=" + ExtConvert.ToString(Vriporto) + " mc";
            }

            return tt;
        }

#if !MOBILE

        public override string getTooltipInfinityLine(csiDrawMode drawmode, string mode, double x, double y)
        {
            if (mode.Equals("-")) return "Quota: " + Math.Round(invPrfY(y), 2).ToString() + "m";
            else if (mode.Equals("|")) return "Prog: " + Math.Round(invPrfX(x), 2).ToString() + "m";
            else return "Prog: " + Math.Round(invPrfX(x), 2).ToString() + "m Quota: " + Math.Round(invPrfY(y), 2).ToString() + "m";
        }

#endif

        public override double getLunghezza(int drawmode)
        {
            double l = 0;

            if (Tipo != 0)
            {
                csiObject[] objs = getObjects();    //  spool/gruppo
                if (objs != null && objs.Length > 0)
                {
                    foreach (csiObject elem in objs)
                        l += ((csiProduct)elem).getLunghezza(drawmode);
                }
            }
            else return base.getLunghezza(drawmode);

            return l;
        }

        public int getPos(csiProduct elem)
        {
            csiObjectInSelection[] elements = getElements();        //  prodotto
            if (elements != null)
            {
                for (int i = 1; i <= elements.Length; i++)
                    if (elements[i - 1].getLink().Equals(elem.getLink())) return i;
            }
            return 0;
        }

        public void insertElement(int pos, csiObjectInSelection e)
        {
        //  ci sono altri componenti
            List<csiObjectInSelection> l = new List<csiObjectInSelection>();
            l.AddRange(Elementi);  

            l.Insert(pos - 1, e);  

            saveElements(l.ToArray());
        }

        public void addElement(csiObjectInSelection e)
        {
            List<csiObjectInSelection> l = new List<csiObjectInSelection>();
            l.AddRange(Elementi);

            l.Add(e);

            saveElements(l.ToArray());
        }

        public void saveElements(csiObjectInSelection[] list)
        {
            Elementi = list;
        }

        public csiObjectInSelection[] getElements()
        {
            return Elementi;
        }

        public csiObject[] getObjects()
        {
            csiObjectInSelection[]  elements = getElements();
            if (elements != null)
            {
                List<csiObject> objs = new List<csiObject>();
                foreach (csiObjectInSelection elem in elements)
                    objs.Add(elem.getCsiObject(component));

                if (objs.Count > 0) return objs.ToArray();
            }

            return null;
        }

        public bool remove(int c)
        {
            string spoolLink = getVarS(enumCostantiProdotto.Elementi);
            string[] sel = spoolLink.Split(new char[] { ';'});
            if (!Object.Equals(sel, null) && sel.Length > 0)
            {
                spoolLink = "";
                for (int i = 1; i <= sel.Length; i++)
                {
                    if (i == c) continue;
                    if (!spoolLink.Equals("")) spoolLink += ";";
                    spoolLink += sel[i - 1];
                }
                setVar(enumCostantiProdotto.Elementi, spoolLink);

                return true;
            }

            return false;
        }

        public bool up(int c)
        {
            string spoolLink = getVarS(enumCostantiProdotto.Elementi);
            string[] sel = spoolLink.Split(new char[] { ';'});
            if (!Object.Equals(sel, null) && sel.Length > 0)
            {
                if (c >= 2 && c <= sel.Length)
                {
                    string combo = sel[c - 2];        
                    sel[c - 2] = sel[c - 1];    
                    sel[c - 1] = combo;
                }
                else return false;

                spoolLink = "";
                for (int i = 1; i <= sel.Length; i++)
                {
                    if (!spoolLink.Equals("")) spoolLink += ";";
                    spoolLink += sel[i - 1];
                }
                setVar(enumCostantiProdotto.Elementi, spoolLink);
            }

            return true;
        }

        public bool down(int c)
        {
            string spoolLink = getVarS(enumCostantiProdotto.Elementi);
            string[] sel = spoolLink.Split(new char[] { ';' });
            if (!Object.Equals(sel, null) && sel.Length > 0)
            {
                if (c >= 1 && c < sel.Length)
                {
                    string combo = sel[c];        
                    sel[c] = sel[c - 1];                            
                    sel[c - 1] = combo;
                }
                else return false;

                spoolLink = "";
                for (int i = 1; i <= sel.Length; i++)
                {
                    if (!spoolLink.Equals("")) spoolLink += ";";
                    spoolLink += sel[i - 1];
                }
                setVar(enumCostantiProdotto.Elementi, spoolLink);
            }

            return true;
        }
    //  fa un controllo sulla coerenza del tipo dell'oggetto da inserire
        public virtual void setElements(string selection)
        {
        //  decodifica la stringa con i tipi ammessi
            if (selection == null) return;
            string[] sel = selection.Split(new char[] { ';' });
            if (sel.Length == 0) return;

            List<int> tipi = getFilter();
            if (tipi == null) return;
            for (int i = 1; i <= sel.Length; i++)
            {
                csiObjectLink lnk = new csiObjectLink(sel[i - 1]);
                if (!tipi.Contains(lnk.ot_type)) return;
            }

            setVar(enumCostantiProdotto.Elementi, selection);
        }
    //  fa un controllo sulla coerenza del tipo dell'oggetto da inserire
        public virtual void setElementsT(string selection)
        {
        //  decodifica la stringa con i tipi ammessi
            if (selection == null) return;
            string[] sel = selection.Split(new char[] { ';' });
            if (sel.Length == 0) return;

            List<int> tipi = getFilterT();
            if (tipi == null) return;
            for (int i = 1; i <= sel.Length; i++)
            {
                csiObjectLink lnk = new csiObjectLink(sel[i - 1]);
                if (!tipi.Contains(lnk.ot_type)) return;
            }

            setVar("ElementiT", selection);
        }

        public virtual int[] getElemTypes()
        {
            return new int[] { (int)enumObjectType.OTCondotta_Nuovo, 
                                    (int)enumObjectType.OTCondottaInProgetto, (int)enumObjectType.OTCondottaSimulazione, 
                                    (int)enumObjectType.OTEM, 
                                    (int)enumObjectType.OTPunto, 
                                    (int)enumObjectType.OTFineLinea, 1002};
        }

        public virtual int[] getInternalElemTypes()
        {
            return new int[] { (int)enumObjectType.OTAppoggio,
                                    (int)enumObjectType.OTCambioSezione_Nuovo, 
                                    (int)enumObjectType.OTCurva, (int)enumObjectType.OTCurvaConRaccordi , 
                                    (int)enumObjectType.OTCurvaPressione, (int)enumObjectType.OTScarPress, 
                                    (int)enumObjectType.OTCollettore, (int)enumObjectType.OTWell};
        }

        public bool isElemProfilo(csiObject obj)
        {
            foreach (csiObjectInSelection e in Elementi)
                if (e.ot_type == obj.csiType() && e.objID == obj.ID) return true;
            return false;
        }

        public bool isElemProfilo(int ot_type, int ID)
        {
            foreach (csiObjectInSelection e in Elementi)
                if (e.ot_type == ot_type && e.objID == ID) return true;
            return false;
        }

        public csiObject getPrecElemento(csiObject obj)
        {
            for (int i = 1; i <= Elementi.Length; i++)
            {
                csiObjectInSelection elem = Elementi[i - 1];
                if (elem != null && elem.ot_type == obj.csiType() && elem.objID == obj.ID)
                {
                    if (i > 1)
                    {
                        elem = Elementi[i - 2];
                        return component.getObject(elem.ot_type, "ID", elem.objID.ToString());
                    }
                    return null;
                }
            }

            return null;
        }

        public csiObject getSuccElemento(csiObject obj)
        {
            for (int i = 1; i <= Elementi.Length; i++)
            {
                csiObjectInSelection elem = Elementi[i - 1];
                if (elem != null && elem.ot_type == obj.csiType() && elem.objID == obj.ID)
                {
                    if (i < Elementi.Length)
                    {
                        elem = Elementi[i];
                        return component.getObject(elem.ot_type, "ID", elem.objID.ToString());
                    }
                    return null;
                }
            }

            return null;
        }

        public double getProgIni(csiObject elem)
        {
            double prog = 0;

            foreach (csiObject prod in getObjects())
            {
                if (prod.isEqual(elem)) return prog;          
                else prog += ((csiProduct)prod).getLunghezza(0);
            }

            return 0;
        }

        public double[] getProgElem(csiObject elem)
        {
            double[] p = new double[2];
        //  inizializza con la progressiva di inizio profilo
            p[1] = p[0] = StartProg;
        //  cerca l'elemento con l'esatto spostamento
            csiObject elemProg = null;
            if (getElemTypes().Contains(elem.csiType()))
            {
                elemProg = elem;
            }
            else
            if (getInternalElemTypes().Contains(elem.csiType()))
            {
            //  prende l'elemento opposto
                if (!elem.getVarS(enumCostantiVertice.LinkPos).Equals(""))
                    elemProg = csiObjectLink.getCsiObject(component, elem.getVarS(enumCostantiVertice.Link));
                else
                {
                    string li = elem.getVarS(enumCostantiVertice.Link);
                    if(!li.Equals(""))
                    {
                        string[] sli = li.Split(';');
                        foreach(string l in sli)
                        {
                            csiProduct link_dn = (csiProduct)csiObjectLink.getCsiObject(component, l);
                            string linkpos_str = csiObjectLink.getPos(component, l);
                            if (link_dn != null && isElemProfilo(link_dn))
                            {
                                elemProg = link_dn;
                                if(linkpos_str.Equals("E")) p[0] += csiRappresentazioneMultiLinea.getLunghezza(link_dn, bLunghezze3D);
                                break;
                            }
                        }
                    }
                }
            }

            if (elemProg == null) return new double[] { -1000.0, -1000.0 };

        //  calcola la progressiva
            p[1] = p[0];

            foreach (csiObjectInSelection el in Elementi)
            {
                csiObject obj = el.getCsiObject(component);
                if(obj == null)
                {
                    continue;
                }
                if (obj.isEqual(elemProg))
                {
                    break;
                }
                if (getElemTypes().Contains(obj.csiType()))
                {
                    ICsiPolyline op = obj as ICsiPolyline;
                    if (op != null)
                        p[1] += op.getLunghezza(true);
                }
            }

            return p;
        }

        public double getAlphaElem(csiObject elem)
        {
            double alpha = 0;
            return alpha;
        }

        public csiObject getElemByProg(double global_prog, out double local_prog)
        {
            double tot = 0;
            local_prog = 0;
            csiObject ob = null;
            for (int i = 1; i <= Elementi.Length; i++)
            {
            //  prodotti della lista
                csiObject currentPrd = Elementi[i - 1].getCsiObject(component);
                if (currentPrd != null && currentPrd.GetType().IsSubclassOf(Type.GetType("selbeZa.csiProduct")))
                {
                    double temp_l = Math.Round(((csiProduct)currentPrd).getLunghezza(0), 2);
                    if (tot + temp_l >= global_prog)
                    {
                        local_prog = global_prog - tot;
                        return currentPrd;
                    }
                    else
                    {
                        tot += temp_l;
                    }
                }

            }
            return ob;
        }

        //  CLASS ELEMENTI
        private csiObjectInSelection[] decodeElements(string s)
        {
            if (s.Equals("")) return null;

            string[] sel = s.Split(new char[] { ';' });
            if (sel == null || sel.Length == 0) return null;

            csiObjectInSelection[] el = new csiObjectInSelection[sel.Length];
            for (int i = 1; i <= sel.Length; i++)
            {
                if (sel[i - 1].Equals("0")) el[i - 1] = null;
                else
                {
                    string[] link = sel[i - 1].Split(new char[] { '.' });
                    if (link.Length == 2)
                    {
                        int ot_type = Convert.ToInt32(link[0]);
                        int id = Convert.ToInt32(link[1]);
                        csiObject co = component.getObject(ot_type, "ID", id.ToString());
                        if (Object.Equals(co, null) && ot_type == (int)enumObjectType.OTCampiELE && !Object.Equals(component.cmpTipologie, null)) co = component.cmpTipologie.getObject(ot_type, "ID", id.ToString());
                        if (!Object.Equals(co, null)) el[i - 1] = new csiObjectInSelection(co.objectName() + "." + co.getName(), ot_type, id, 0);
                    }
                }
            }
            return el;
        }  

        private string encodeElements(csiObjectInSelection[] elements)
        {
            string sel = "";
            for (int i = 1; i <= elements.Length; i++)
            {
                if (elements[i - 1] != null) sel += elements[i - 1].getLink();
                else sel += "0";
                if (i < elements.Length) sel += ";";
            }

            return sel;
        }

    }
}
