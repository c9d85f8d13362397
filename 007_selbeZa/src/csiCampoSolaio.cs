/*
 * Models one floor field (CampoSolaio) on a storey: its corner coordinates, slope, distributed
 * loads and the commands and drawing it offers in the CAD and property views. Corners come from
 * loadCoords(0) and feed the column links (setLink/getNodes), the slope angles, the local
 * reference corner and the 2D symbol. Load values live in the object's variable store through
 * getVar/setVar. The "..." editors route through calc, which computes self weight or opens the
 * snow, wind, seismic or G2 editors. Menu commands built by getCommands are resolved back by title
 * in ExecuteAction, so titles in both places must match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    public class csiCampoSolaio : csiBuildingElement
    {
        public csiCampoSolaio(csiComponent component) : base(component)
        {
        }
        public csiCampoSolaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCampoSolaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// base.setDefault runs first so that copyFrom can then overlay the values of the template
        /// object of the same type. Nome is assigned after the copy, so the template's name is
        /// replaced by the next free name.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            Stile = "CampoSolaio";
        }
        public override void init()
        {
            base.init();
           
            // coords is cached here and reused by getShape2D; for "edimur" files a field with no
            // Link is linked to the columns at its corners straight away.
            coords = loadCoords(0);
            if (getExt() == "edimur" && Link == "") setLink();
        }
        public override string objectName() { return "CampoSolaio"; }
        public override string objectListName() { return "CampiSolaio"; }
        public override string getName() { return Nome; }
        public override int csiType() { return (int)OType.otCampoSolaio; }
        public override int csiParent() { return (int)OType.otPiano; }
        public override string[] csiParentRelation() { return new string[] { "Piano", "Nome" }; }
        public override int getIcon(int mode) { return mode != 0 ? 540 : 540; }
        public override string getTooltip(csiDrawMode drawmode)
        {
            // For example, Nome "S1" at a rotation of 90.5 gives "CampoSolaio S1(90.5°)"; "0.##"
            // drops trailing zeros.
            return objectName() + " " + Nome + "(" + getRotZ().ToString("0.##") + "°)";
        }
        public override csiRifInfo getRif()
        {
            // The reference frame is taken from the parent floor, not computed per field.
            return ((csiPiano)this.getObjPiano()).getChildRif();
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when csiObj is not a csiCampoSolaio, so only
            // same-type sources may be copied.
            csiCampoSolaio obj = (csiCampoSolaio)csiObj;
            this.InclX = obj.InclX;
            this.InclY = obj.InclY;
            this.G1 = obj.G1;
            this.G2 = obj.G2;
            this.Qk = obj.Qk;
            this.TipoQk = obj.TipoQk;
            this.Qneve = obj.Qneve;
            this.Qvento = obj.Qvento;
            this.E = obj.E;
        }
        public override bool includiInTavola()
        {
            return true;
        }
        public override bool checkSection(csiSection section)
        {
            if (Math.Cos(Math.Abs(getRotZ() - section.rotZ)) - 1 < 0.001)
                return true;
            return false;
        }
        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>( base.getHideProperties());
            // Position and slope are hidden because they derive from the drawn corners rather than
            // from direct entry.
            lst.AddRange(new string[] { "Stile", "X", "Y", "Z", "XLog","YLog","ZLog", "InclX", "InclY" });
            lst.Add("Piano");
            // In "edimur" files Stile and Piano become visible again; Remove deletes only the
            // first occurrence of each name.
            if (getExt().Equals("edimur"))
            {
                lst.Remove("Stile");
                lst.Remove("Piano");
            }
            return lst.ToArray();
        }
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta")) return "areale";
            return "";
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> lst = base.getCommands();
            // A base that returns null is replaced by an empty dictionary, so the additions below
            // always have a target.
            if (Object.Equals(lst, null)) lst = new Dictionary<string, csiActionCommand>();
            lst.Remove("Disegna");
            lst.Remove("Localizza");
            lst.Remove("Tipologia");
            csiActionCommand ac;
            // Adds a data-edit command that opens this field's typology parameters (object type
            // otPropCampoSolaioCls, keyed by the typology ID).
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiActionCommand.Command.DataEdit;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bCADView = true;
            ac.icon = 1057;
            ac.ot_type = (int)OType.otPropCampoSolaioCls;
            ac.objID = getTipologia().ID;
            ac.title = "Parametri tipologia";
            // Dictionary.Add throws ArgumentException if the base already holds a command with the
            // same title.
            lst.Add(ac.title, ac);
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // The command id is one past the current count, so it follows the ids already in the
            // dictionary; ExecuteAction maps it back to this title.
            ac.cmd = lst.Count + 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.bMultipleAction = true;
            ac.bDataListView = true;
            ac.title = "Calcola peso proprio";
            ac.icon = 118;
            lst.Add(ac.title, ac);

            return lst;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string[] s=null;
            // The action id is turned back into a title through the same getCommands dictionary,
            // so commands added by subclass overrides are matched here too.
            string name = component.getCommandKey(getCommands(), action);

            if (name.Equals("Genera armature")){
                generaArmature();
                return true;
            }
            if (name.Equals("Elimina pannelli"))
            {
                eliminaElementiGenerati(null);
                return true;
            }
            if (name.Equals("Inserisci blocco quota"))
            {
                IEdsCADView cadview = (IEdsCADView)sender;
                s = param3.Split(new Char[] { ';' });
                double y = 0;
                double z = 0;
                if (s.Length >= 1)
                    y = Convert.ToDouble(s[0]);
                if (s.Length >= 2)
                    z = Convert.ToDouble(s[1]);
                return true;
            }
            if (name.Equals("Cambia orditura"))
            {
                // Rotates the span direction by 90° and keeps it inside 0–360: 300 becomes 390,
                // which is not below 360, so 30 is stored.
                double rot=getVarD("rotZ");
                if (rot+90 < 360) 
                    setVarD("rotZ", rot + 90);
                else setVarD("rotZ", (rot + 90)-360);
                csiDrawMode mode = ((IEdsCADView)sender).getCsiDrawMode();
                // Redraws in the mode of the calling view so the new direction shows at once;
                // sender must be an IEdsCADView or the cast throws.
                redraw(mode);
                return true;
            }
            // Matches the "Calcola peso proprio" command and stores the computed self weight in
            // G1.
            if (name.Contains("peso proprio")){
                G1 = getPesoProprio();
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public virtual double getLuce(uSdM_L u)
        {
            return 0;
        }
        /// <summary>
        /// Builds Link as a ";"-joined list of the names of the AsseColonna elements found within
        /// 0.1 of each corner, for example "3;7;12". Corners with no column nearby are skipped, and
        /// Link is left unchanged when no column is found or there are fewer than 3 corners.
        /// </summary>
        public void setLink()
        {
            String nomi = "";
            point3D[] _coords = loadCoords(0);
            if (_coords!=null  && _coords.Length>=3)
            {
                foreach (point3D pt in _coords)
                {
                    var o = component.getNearestElemento(AsseColonna.type, pt, 0.1);
                    if (o != null)
                    {
                        if (!nomi.Equals("")) nomi += ";";
                        nomi += o.getVarS("Nome");
                    }
                }
                if (!nomi.Equals(""))
                    setVar("Link", nomi);
            }
        }

        public int[] getNodes()
        {
            // Node numbers are read back from Link only for "edimur" files; null is returned
            // otherwise.
            if (getExt() == "edimur" && Link!="")
            {
                List<int> ret = new List<int>();
                string[] vnomi = Link.Split(new Char[] { ';' });
                // At least 3 names are needed to describe an area. Each name must parse as a
                // 16-bit integer, otherwise Convert.ToInt16 throws.
                if(vnomi!=null && vnomi.Length>=3)
                {
                    foreach (string nome in vnomi)
                    {
                        ret.Add(Convert.ToInt16(nome));
                    }
                    return ret.ToArray();
                }
            }
            return null;
        }

        public virtual double[] getDimCalcSezione()
        {
            return null;
        }
        public virtual double[] getDimDrawSezione()
        {
            return null;
        }
        public virtual void createAnalisiCarichi(string tipo)
        {
        }
        /// <summary>
        /// restituisce il punto di pick utile a ricercare la sezione più vicina al campo
        /// </summary>
        public virtual point3D getPickPoint()
        {
            point3D ptPick = new point3D(0, 0);
            return ptPick;
        }

        /// <summary>
        ///Calcola il peso proprio della sezione 
        /// </summary>
        /// <returns>peso proprio</returns>
        public virtual double getPesoProprio()
        {
            return 0;
        }
        /// <summary>
        /// Calcola e crea armature pendenti dei campi solaio/platea
        /// </summary>
        public virtual void generaArmature()
        { }
        /// <summary>
        /// Calcola le inclinazioni del solaio nelle due direzioni 
        /// </summary>
        public double getInclinazione(int dir)
        {
            // Only the first edge, from corner 0 to corner 1, is used. For example, (0,0,0) to
            // (4,0,1) with dir 0 gives atan2(1,4) = 14.04°.
            point3D[] coords = loadCoords(0);
            // With fewer than two corners, or when the edge has no run along the requested axis,
            // the slope is taken as 0 to avoid a vertical division.
            if (coords == null || coords.Length < 2) return 0;
            if (dir==0)
            {
                 double dx1 = coords[1].x - coords[0].x;
                if (dx1 != 0) return Math.Atan2(coords[1].z - coords[0].z, dx1) / Math.PI * 180;
                else  return 0;
            }
            if (dir == 1)
            {
                double dy = coords[1].y - coords[0].y;
                if (dy != 0)
                    return Math.Atan2(coords[1].z - coords[0].z, dy) / Math.PI * 180;
                return 0;
            }
            return 0;
        }

        public virtual void eliminaElementiGenerati(IEdsCADView cadView)
        {
            // Removes the rows of the Assi table tagged "CampoSolaio" with this field's name;
            // cadView is not used here.
            component.clearData(csiComponent.csiDataTable.Assi, "CampoSolaio", Nome);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D s = csiRappresentazioneArea.getShape2D(this, mode, rif);
            loadCoords(0);
            // New points are built so that shifting them below leaves the cached corner
            // coordinates untouched.
            point3D[] _coords = new point3D[coords.Length];
            for (int i = 1; i <= _coords.Length; i++)
            {
                _coords[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            }
            // The points are shifted in reverse so that _coords[0] is moved last. Otherwise it
            // would become (0,0) first and the later subtractions would change nothing. Corners
            // (5,2),(8,2) become (0,0),(3,0).
            foreach (point3D p in _coords.Reverse())
            {
                p.x = p.x - _coords[0].x;
                p.y = p.y - _coords[0].y;
            }
            double[] g = csiRappresentazioneArea.calcGeometry(_coords);
            // calcGeometry returns null when it gives no geometry; only then is the "solaio.dwg"
            // symbol left out. Otherwise it is placed at g[1],g[2], rotated by rotZ.
            if (g != null)
                s.addAuxiliaryBlock(g[1], g[2], component.getBlocksPath() + "solaio.dwg", 1, 1, rotZ, "");
            return s;

        }

        public virtual void drawSezioneTrasversale(csiDrawMode mode)
        {
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
        }
        public override void onAfterGraphCreate(csiNewObjectRequest req)
        {
            // Runs only when a new object was actually created; the owning floor is taken from the
            // object drawn in the view, which must be a csiPiano.
            if (req.ac.csiObj != null)
            {
                var p = (csiPiano)((IEdsCADView)req.view).getObjectDraw();
                if (p != null) Piano = p.Nome;
                ////calcolo i link
                setLink();
            }
        }

        /// <summary>
        /// Returns the cosines of the slopes as length factors {lunX, lunY}; a quarter-turn
        /// rotation swaps which axis a slope applies to. For example, InclX = 30 with elemRotZ = 0
        /// gives {0.866, 1}. Rotations other than the listed multiples of 90 leave both factors at
        /// 1.
        /// </summary>
        public double [] calcInclinazioni(double elemRotZ)
        {
            double lunX = 1;
            double lunY = 1;
            if (InclX != 0)
            {                
                if (elemRotZ == 0 || Math.Abs((double)elemRotZ) == 180)
                {                    
                    lunX = Math.Abs(Math.Cos(InclX * Math.PI / 180));
                }
                else if (Math.Abs((double)elemRotZ) == 90 || Math.Abs((double)elemRotZ) == 270)
                {                    
                    lunY = Math.Abs(Math.Cos(InclX * Math.PI / 180));
                }
            }
            if (InclY != 0)
            {               
                if (elemRotZ == 0 || Math.Abs((double)elemRotZ) == 180)
                {                    
                    lunY = Math.Abs(Math.Cos(InclY * Math.PI / 180));
                }
                else if (Math.Abs(getRotZ()) == 90 || Math.Abs(getRotZ()) == 270)
                {                    
                    lunX = Math.Abs(Math.Cos(InclY * Math.PI / 180));
                }
            }
            return (new double[] { lunX, lunY });
        }
        public double calcNeve()
        {
            double neve = 0;
            // Only the first snow-action calculation object is used. Its editor opens modally
            // before qs is read, so the value reflects the user's edits; without that object the
            // load is 0.
            csiCalcAzioniNeve d = (csiCalcAzioniNeve)component.getObject((int)csiComponent.eType.CalcAzioniNeve, 1);
            if (!object.Equals(d, null))
            {
                csiActionCommand.ShowDataEdit(component, this, d.csiType(), d.ID, true);
                neve = d.qs;
            }
            return neve;
        }

        public double calcVento()
        {
            double vento = 0;
            csiCalcAzioniVento d = (csiCalcAzioniVento)component.getObject((int)csiComponent.eType.CalcAzioniVento, 1);
            if (!object.Equals(d, null))
            {
                csiActionCommand.ShowDataEdit(component, this, d.csiType(), d.ID, true);
                // The wind value qb is divided by 1000 before being returned.
                vento = d.qb / 1000;
            }
            return vento;
        }

        public double calcSisma()
        {
            double sisma = 0;
            csiCalcAzioniSisma d = (csiCalcAzioniSisma)component.getObject((int)csiComponent.eType.CalcAzioniSisma, 1);
            if (!Equals(d, null))
            {
                csiActionCommand.ShowDataEdit(component, this, d.csiType(), d.ID, true);
                // The seismic load is taken directly from ag of the first seismic-action object.
                sisma = d.ag;
            }
            return sisma;
        }
        /// <summary>
        /// Picks the local reference corner relative to the element's position (getX(0), getY(0)).
        /// With 4 corners, 0°, 90°, 180° and 270° map to corners 0–3, angles below 90 use corner 0
        /// and those below 180 use corner 1. Other angles, and fields with a different corner
        /// count, keep the absolute coordinates of corner 0.
        /// </summary>
        public point3D calcRifLoc()
        {
            point3D rifLoc = new point3D(0, 0);
            coords = loadCoords(0);            
            if (coords != null)
            {                
                rifLoc.x = coords[0].x;
                rifLoc.y = coords[0].y;
                if (coords.Length==4)
                {
                    if (getRotZ() == 0)
                    {
                        rifLoc.x = coords[0].x - getX(0);
                        rifLoc.y = coords[0].y - getY(0);
                    }
                    else if(getRotZ()==90)
                    {
                        rifLoc.x = coords[1].x - getX(0);
                        rifLoc.y = coords[1].y - getY(0);
                    }
                    else if(getRotZ()==180)
                    {
                        rifLoc.x = coords[2].x - getX(0);
                        rifLoc.y = coords[2].y - getY(0);
                    }
                    else if(getRotZ()==270)
                    {
                        rifLoc.x = coords[3].x - getX(0);
                        rifLoc.y = coords[3].y - getY(0);
                    }
                    else if (getRotZ()< 90)
                    {
                        rifLoc.x = coords[0].x - getX(0);
                        rifLoc.y = coords[0].y - getY(0);
                    }
                    else if (getRotZ() < 180)
                    {
                        rifLoc.x = coords[1].x - getX(0);
                        rifLoc.y = coords[1].y - getY(0);
                    }
                }
            }
            return rifLoc;            
        }
        /// <summary>
        /// Backs the "..." buttons of the properties: G1 gets the computed self weight, Qneve,
        /// Qvento and E come from the action calculators, and any other name keeps its current
        /// value.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("G1"))
            {
                return getPesoProprio();
            }
            else if (varname.Equals("G2"))
            {
                // Loads entered in the list editor are tagged with this field's link plus "|G2".
                // LinkDefault makes new entries carry it, and the list is filtered on it. The
                // value is returned unchanged because the G2 getter recomputes from that list.
                string Link=getLink()+"|G2";
                csiCaricoElementare.LinkDefault = Link;
                csiActionCommand.ShowListEditor(component, this, (int)OType.otCaricoElementare, "Carichi Permanenti non strutturali", true, "Link='"+Link+ "'");
                return value;
            }
            else if (varname.Equals("Qneve"))
            {                
                return calcNeve();
            }
            else if (varname.Equals("Qvento"))
            {                
                return calcVento();
            }
            else if (varname.Equals("E"))
            {                
                return calcSisma();
            }
            return value;
        }
        public const string catCarichi = "D) Carichi distribuiti al mq";
        [ SdM(uSdM.cm, uSdM.inch),Description("Altezza totale del solaio"), Category("C) Geometria"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H { get { return (double)setVarD("H", getTipologia().Forma2D.getLarghezza(uSdM_L.m)); } }

        [SdM(uSdM.cm, uSdM.inch), Description("Quota calpestio del solaio"), Category("C) Geometria"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qc
        {
            get
            {
                csiPiano piano= (csiPiano)getObjPiano();
                double Qc=0;
                if(piano!=null)
                    Qc = piano.quota_pc + getZ(0);
                return (double)setVarD("Qc", Qc);               
            }
        }

        [ SdM(uSdM.grado_sg, uSdM.grado_sg), Description("Inclinazione nella direzione X"), Category("C) Geometria"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InclX { get { return getVarD("InclX"); } set { setVar("InclX", value); } }

        [SdM(uSdM.grado_sg, uSdM.grado_sg), Description("Inclinazione nella direzione Y"), Category("C) Geometria"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double InclY { get { return getVarD("InclY"); } set { setVar("InclY", value); } }

        [SdM(uSdM.kN_mq, uSdM.kN_mq), Decimal(3), DisplayName("Peso proprio"), Description("Peso proprio solaio\nusare il pulsante (...) per calcolo automatico"), Category("D) Carichi distribuiti al mq"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G1
        {
            // A stored 0 counts as "not yet computed": the self weight is computed and saved on
            // read. If it is still 0, the computation repeats on the next read.
            get { double ret = getVarD("G1"); if (ret == 0) { ret = getPesoProprio(); setVar("G1", ret); } return ret; }
            set { setVar("G1", value); }
        }

        [SdM(uSdM.kN_mq, uSdM.kN_mq), DisplayName("Permanenti non strutturali"), Description("Carichi permanenti non strutturali  (Es: massetto,pavimento,intonaco,tramezzi,etc.)\n\rUsare il pulsante per aggiungere alla lista"), Category("D) Carichi distribuiti al mq"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double G2
        {
            // Read from the csiCaricoElementare entries keyed by this field's link plus "|G2", and
            // stored on each read; the setter value is replaced on the next read.
            get { return (double)setVarD("G2", csiCaricoElementare.calc(component, getLink() + "|G2")); }
            set { setVar("G2", value); }
        }

        /// <summary>
        /// Supplies drop-down lists for Piano (the building's floors) and TipoQk (the variable load
        /// types). Exclusive values limit input to those lists, and other properties get no list.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                if (context.PropertyDescriptor.Name.Equals("TipoQk"))
                    return new StandardValuesCollection(csiComponent._ListofQacc);
                return null;
            }
        }

        [DisplayName("Tipo di carico variabile"), Description("Tipo di carico variabile"),  Category("D) Carichi distribuiti al mq"), TypeConverter(typeof(objStringConverter)), Position(0,-1,-1)]
        public string TipoQk
        {
            // The first entry of _ListofQacc is passed as the default for a field with no stored
            // type.
            get { return (string)getCheckString("TipoQk", csiComponent._ListofQacc[0]); }
            set { setVar("TipoQk", value); 
                // Choosing a type copies the qk of the load condition with that description into
                // Qk; if none matches, Qk keeps its value.
                csiCondizioneCarico cond = (csiCondizioneCarico)component.getObject((int)OType.otCondizioneCarico, "Descrizione", value);
                if (!object.Equals(cond, null))
                    Qk = cond.qk;
            }
        }
        [DisplayName("Carichi variabili"), Description("Carichi variabili"),  Category("D) Carichi distribuiti al mq"), SdM(uSdM.kN_mq, uSdM.kN_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qk { get { return getVarD("Qk"); } set { setVar("Qk", value); } }

        [SdM(uSdM.kN_mq, uSdM.kN_mq), DisplayName("Neve"), Description("Eventuale carico dovuto alla neve"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Category("D) Carichi distribuiti al mq"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qneve { get { return getVarD("Qneve"); } set { setVar("Qneve", value); } }

        [SdM(uSdM.kN_mq, uSdM.kN_mq), DisplayName("Vento"), Description("Eventuale carico dovuto al vento"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Category("D) Carichi distribuiti al mq"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qvento { get { return getVarD("Qvento"); } set { setVar("Qvento", value); } }

        [SdM(uSdM.kN_mq, uSdM.kN_mq), DisplayName("Sisma"), Description("Carico sismico in caso di sbalzi"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), Category("D) Carichi distribuiti al mq"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double E { get { return getVarD("E"); } set { setVar("E", value); } }

        [Browsable(false)]
        public double qc { get { return getRif().z + getZ(0); } }
    }
}
