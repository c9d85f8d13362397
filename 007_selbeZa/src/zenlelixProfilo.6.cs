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
    public partial class zenlelixProfilo : zenlelixAnnotation, IZenlelixPolyline, IZenlelixObject, IGroup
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
 
        zenlelixDataRow[] Picchetti = null;
        zenlelixDataRow[] Cartiglio = null;
        int i_daPic = 0;
        int i_aPic = 0;
        int curTrattoProfilo = 1;
        zenlelixElementoCartiglio eCrt = null;
        zenlelixTerritorio territorio = null;

        List<dataPic> datiPicchetti = null;

        zenlelixObject currentElement = null;
        IZenlelixPolyline currentIElement = null;
        public bool bIntersezioni = false;
        
        //  init : carica i dati e assegna i valori default e i valori salvati
        public zenlelixProfilo(zenlelixComponent component) : base(component) { }

        public zenlelixProfilo(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public zenlelixProfilo(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit)
                init();
        }

        dataPic picPrec = null;
        zenlelixPicchettoProfilo pic_prec = null;
        
        bool bLunghezze3D = false;

        public override void setDefault()
        {
            base.setDefault();

            //  CARICA DATI dal modello
            copyFrom(component.getObject(zenlelixType()));

            Nome = component.getNextName(zenlelixType(), "");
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
            territorio = (zenlelixTerritorio)component.getObject((int)enumObjectType.OTTerritorio, 1);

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

        public override int zenlelixType()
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

        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);

            zenlelixProfilo zenlelixOb = (zenlelixProfilo)zenlelixObj;
            if (zenlelixOb != null)
            {
                ScalaDistanze = zenlelixOb.ScalaDistanze;
                ScalaQuote    = zenlelixOb.ScalaQuote;
                Fondamentale  = zenlelixOb.Fondamentale;
                FondamentalePressioni = zenlelixOb.FondamentalePressioni;
                LIni = zenlelixOb.LIni;
                LCrt = zenlelixOb.LCrt;
                LEnd = zenlelixOb.LEnd;
                Scala = zenlelixOb.Scala;
                StartNum = zenlelixOb.StartNum;
            }
        }

        public override string getViewName(zenlelixDrawMode mode)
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

        public override string getLayerName(zenlelixDrawMode mode)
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

        public override double[] getBounds(zenlelixDrawMode mode)
        {
            if (mode.drawmode == (int)enumDrawMode.DMTracciato)
                return getBoundsTracciato();
            else 
            if (mode.drawmode == (int)enumDrawMode.DMProfilo)
                return getBoundsProfilo();
            else
                return null;
        }

   
        public override zenlelixRifInfo getChildRif(zenlelixObject elem)
        {
            zenlelixRifInfo rif = new zenlelixRifInfo(0,0,0,1,0);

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
        public override string getLabelCoords(zenlelixDrawMode mode, double x, double y)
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

            if (drawmode == (int)enumDrawMode.DMProfilo && zenlelixComponent.bRealTime) listV.Add("Real time");
            if (drawmode == (int)enumDrawMode.DMProfilo && zenlelixComponent.bAmbienteSimulazione) listV.Add("Simulazione");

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
                    zenlelixObject el = component.getObject(ot_elem, "Nome", splitEL[i - 1]);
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
                zenlelixProfilo p = (zenlelixProfilo)add(component, Tipo, NomeP, Elem);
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

        public override string getTooltip(zenlelixDrawMode drawmode)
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

        public override string getTooltipInfinityLine(zenlelixDrawMode drawmode, string mode, double x, double y)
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
                zenlelixObject[] objs = getObjects();    //  spool/gruppo
                if (objs != null && objs.Length > 0)
                {
                    foreach (zenlelixObject elem in objs)
                        l += ((zenlelixProduct)elem).getLunghezza(drawmode);
                }
            }
            else return base.getLunghezza(drawmode);

            return l;
        }

        public int getPos(zenlelixProduct elem)
        {
            zenlelixObjectInSelection[] elements = getElements();        //  prodotto
            if (elements != null)
            {
                for (int i = 1; i <= elements.Length; i++)
                    if (elements[i - 1].getLink().Equals(elem.getLink())) return i;
            }
            return 0;
        }

        public void insertElement(int pos, zenlelixObjectInSelection e)
        {
        //  ci sono altri componenti
            List<zenlelixObjectInSelection> l = new List<zenlelixObjectInSelection>();
            l.AddRange(Elementi);  

            l.Insert(pos - 1, e);  

            saveElements(l.ToArray());
        }

        public void addElement(zenlelixObjectInSelection e)
        {
            List<zenlelixObjectInSelection> l = new List<zenlelixObjectInSelection>();
            l.AddRange(Elementi);

            l.Add(e);

            saveElements(l.ToArray());
        }

        public void saveElements(zenlelixObjectInSelection[] list)
        {
            Elementi = list;
        }

        public zenlelixObjectInSelection[] getElements()
        {
            return Elementi;
        }

        public zenlelixObject[] getObjects()
        {
            zenlelixObjectInSelection[]  elements = getElements();
            if (elements != null)
            {
                List<zenlelixObject> objs = new List<zenlelixObject>();
                foreach (zenlelixObjectInSelection elem in elements)
                    objs.Add(elem.getZenlelixObject(component));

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
                zenlelixObjectLink lnk = new zenlelixObjectLink(sel[i - 1]);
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
                zenlelixObjectLink lnk = new zenlelixObjectLink(sel[i - 1]);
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

        public bool isElemProfilo(zenlelixObject obj)
        {
            foreach (zenlelixObjectInSelection e in Elementi)
                if (e.ot_type == obj.zenlelixType() && e.objID == obj.ID) return true;
            return false;
        }

        public bool isElemProfilo(int ot_type, int ID)
        {
            foreach (zenlelixObjectInSelection e in Elementi)
                if (e.ot_type == ot_type && e.objID == ID) return true;
            return false;
        }

        public zenlelixObject getPrecElemento(zenlelixObject obj)
        {
            for (int i = 1; i <= Elementi.Length; i++)
            {
                zenlelixObjectInSelection elem = Elementi[i - 1];
                if (elem != null && elem.ot_type == obj.zenlelixType() && elem.objID == obj.ID)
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

        public zenlelixObject getSuccElemento(zenlelixObject obj)
        {
            for (int i = 1; i <= Elementi.Length; i++)
            {
                zenlelixObjectInSelection elem = Elementi[i - 1];
                if (elem != null && elem.ot_type == obj.zenlelixType() && elem.objID == obj.ID)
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

        public double getProgIni(zenlelixObject elem)
        {
            double prog = 0;

            foreach (zenlelixObject prod in getObjects())
            {
                if (prod.isEqual(elem)) return prog;          
                else prog += ((zenlelixProduct)prod).getLunghezza(0);
            }

            return 0;
        }

        public double[] getProgElem(zenlelixObject elem)
        {
            double[] p = new double[2];
        //  inizializza con la progressiva di inizio profilo
            p[1] = p[0] = StartProg;
        //  cerca l'elemento con l'esatto spostamento
            zenlelixObject elemProg = null;
            if (getElemTypes().Contains(elem.zenlelixType()))
            {
                elemProg = elem;
            }
            else
            if (getInternalElemTypes().Contains(elem.zenlelixType()))
            {
            //  prende l'elemento opposto
                if (!elem.getVarS(enumCostantiVertice.LinkPos).Equals(""))
                    elemProg = zenlelixObjectLink.getZenlelixObject(component, elem.getVarS(enumCostantiVertice.Link));
                else
                {
                    string li = elem.getVarS(enumCostantiVertice.Link);
                    if(!li.Equals(""))
                    {
                        string[] sli = li.Split(';');
                        foreach(string l in sli)
                        {
                            zenlelixProduct link_dn = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, l);
                            string linkpos_str = zenlelixObjectLink.getPos(component, l);
                            if (link_dn != null && isElemProfilo(link_dn))
                            {
                                elemProg = link_dn;
                                if(linkpos_str.Equals("E")) p[0] += zenlelixRappresentazioneMultiLinea.getLunghezza(link_dn, bLunghezze3D);
                                break;
                            }
                        }
                    }
                }
            }

            if (elemProg == null) return new double[] { -1000.0, -1000.0 };

        //  calcola la progressiva
            p[1] = p[0];

            foreach (zenlelixObjectInSelection el in Elementi)
            {
                zenlelixObject obj = el.getZenlelixObject(component);
                if(obj == null)
                {
                    continue;
                }
                if (obj.isEqual(elemProg))
                {
                    break;
                }
                if (getElemTypes().Contains(obj.zenlelixType()))
                {
                    IZenlelixPolyline op = obj as IZenlelixPolyline;
                    if (op != null)
                        p[1] += op.getLunghezza(true);
                }
            }

            return p;
        }

        public double getAlphaElem(zenlelixObject elem)
        {
            double alpha = 0;
            return alpha;
        }

        public zenlelixObject getElemByProg(double global_prog, out double local_prog)
        {
            double tot = 0;
            local_prog = 0;
            zenlelixObject ob = null;
            for (int i = 1; i <= Elementi.Length; i++)
            {
            //  prodotti della lista
                zenlelixObject currentPrd = Elementi[i - 1].getZenlelixObject(component);
                if (currentPrd != null && currentPrd.GetType().IsSubclassOf(Type.GetType("selbeZa.zenlelixProduct")))
                {
                    double temp_l = Math.Round(((zenlelixProduct)currentPrd).getLunghezza(0), 2);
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
        private zenlelixObjectInSelection[] decodeElements(string s)
        {
            if (s.Equals("")) return null;

            string[] sel = s.Split(new char[] { ';' });
            if (sel == null || sel.Length == 0) return null;

            zenlelixObjectInSelection[] el = new zenlelixObjectInSelection[sel.Length];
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
                        zenlelixObject co = component.getObject(ot_type, "ID", id.ToString());
                        if (Object.Equals(co, null) && ot_type == (int)enumObjectType.OTCampiELE && !Object.Equals(component.cmpTipologie, null)) co = component.cmpTipologie.getObject(ot_type, "ID", id.ToString());
                        if (!Object.Equals(co, null)) el[i - 1] = new zenlelixObjectInSelection(co.objectName() + "." + co.getName(), ot_type, id, 0);
                    }
                }
            }
            return el;
        }  

        private string encodeElements(zenlelixObjectInSelection[] elements)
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
