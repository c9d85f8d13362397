/*
 * Describes a river-bed cross-section on top of the route-section base. Besides the inherited 3D
 * coords it keeps a separate 2D profile in the CoordsSezione field, a semicolon list of x;y pairs
 * that the table editor (loadData/saveData), getProfiloTerreno and interpolation all read and
 * write. Two add factories create sections either from a terrain model at a chainage or from given
 * points. Interpola fills a section's profile from its neighbours on the same Link ordered by
 * Progressiva, and Xo and Qp, shown only for the briglie extension, shift the reference handed to
 * child objects.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiSezioneAlveo : csiSezioneTracciato
    {
        public const String catIdrauliche = "I) Caratteristiche idrauliche";
        public const String catBriglia = "S) Briglia";
        public csiSezioneAlveo(csiComponent component) : base(component) { }
        public csiSezioneAlveo(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneAlveo(csiComponent component, int index, Boolean bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
			// Defaults for a new section: scale 200, Fondamentale 0 and width 20; add may
			// overwrite the width.
			Scala=200;
			Fondamentale=0;
			Larghezza=20;
        }
        public override void init()
        {
            base.init();
        }
        public override String objectName() { return "SezioneAlveo"; }
        public override String objectListName() { return "SezioniAlveo"; }
        public override int csiType() { return 576; }
        public override int getIcon(int mode) { return 248; }
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>(base.getHideProperties());
            hide.AddRange((new String[] { "Scavo", "Riporto", "LocalProg", "Profilo","Rif1_scostamento", "Rif1_quota", "Rif1_stile", "Rif2_scostamento", "Rif2_quota", "Rif2_stile", "Rif3_scostamento", "Rif3_quota", "Rif3_stile", "HideCartiglio","HideTerreno","PosLivelloSuperiore" }));
			// Xo and Qp are shown only when getExt() returns briglie.
			if(getExt()!="briglie") hide.AddRange((new String[] { "Xo", "Qp" }));
            return hide.ToArray();
        }
        public override String find(Object sender, String varname, String value)
        {
            if (varname.Equals("SezioneTipo"))
            {
                // SezioneTipo is chosen from a list of type 663 objects; no selection yields an
                // empty string, and any other field keeps the value passed in.
                csiSezioneBriglia obj = (csiSezioneBriglia) csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 663, "",true);
                if (obj != null) return obj.Nome;
                return "";
            }
            else return value;
        }
		public override csiRifInfo getChildRif()
		{
			// Children are placed from the base reference shifted by Xo in x and Qp in y, e.g.
			// base x 0 and Xo 1.5 give x 1.5.
			csiRifInfo rio = base.getChildRif();
			rio.x = rio.x + Xo;
			rio.y = rio.y + Qp;
			return rio;
		}
        /// <summary>
        /// Fills the editor table with one row per profile point, x in column 0 and y in column 1,
        /// as text; with no stored profile no rows are added.
        /// </summary>
        public override void loadData(DataTable dt)
        {
            List<point2D> points = new List<point2D>();
            point2D[] sez = loadCoordsSezione();
            if (sez!=null)
            {
                for (int i = 1; i <= sez.Length; i++)
                {
                    points.Add(new point2D(sez[i - 1].x, sez[i - 1].y));
                }
            }
            String[] rd = new String[2];
            for (int i = 1; i <= points.Count; i++)
            {
                rd[0] = ExtConvert.ToString(points[i - 1].x);
                rd[1] = ExtConvert.ToString(points[i - 1].y);
                dt.Rows.Add(rd);
            }
        }
        /// <summary>
        /// Reverse of loadData: every row becomes one point and the whole profile is replaced; each
        /// cell is cast to String, so DBNull or another type throws.
        /// </summary>
        public override void saveData(DataTable dt)
        {
            List<point2D> points = new List<point2D>();
            for (int i = 1; i <= dt.Rows.Count; i++)
            {
                String s1 = (String)dt.Rows[i - 1][0];
                String s2 = (String)dt.Rows[i - 1][1];
                Double x = ExtConvert.ToDouble(s1);
                Double y = ExtConvert.ToDouble(s2);
                point2D point = new point2D(x, y);
                points.Add(point);
            }
            saveCoordsSezione(points.ToArray());
        }
        /// <summary>
        /// A coordinate is divided by 100 when its unit is cm, e.g. x 250 becomes 2.5. The result
        /// is also kept in pTerreno; with no profile null is returned and pTerreno is left
        /// unchanged.
        /// </summary>
        public override point2D[] getProfiloTerreno(uSdM_L ux, uSdM_L uz)
        {
            Double fx = 1;
            Double fz = 1;
            if (ux == uSdM_L.cm) fx = 100;
            if (uz == uSdM_L.cm) fz = 100;
			point2D[] prf = loadCoordsSezione();
			if(prf==null || prf.Length==0) return null;
            pTerreno = new point2D[prf.Length];
            for (int i = 1; i <= prf.Length; i++) pTerreno[i - 1] = new point2D(prf[i - 1].x / fx, prf[i -1].y / fz);
            return pTerreno;
        }

		/// <summary>
		/// Half the width goes to getModelloTerreno (20 gives 10). A Nome without a dot becomes the
		/// next free name prefixed Nome.; a dotted Nome is not assigned. If the terrain model
		/// returns null, nothing is added and null is returned.
		/// </summary>
		public static csiSezioneAlveo add(csiComponent component,String Nome,String Link,double prog,double Larghezza,int N,String SezioneTipo,String LinkET)
		{
			csiSezioneAlveo sez = new csiSezioneAlveo(component);
			sez.createDataRow();
			sez.setDefault();
			if(!Nome.Contains(".")) sez.Nome = component.getNextName(576, Nome+".");
			sez.Link = Link;
			sez.LinkPos = "";
			sez.LinkET = LinkET;
			sez.Larghezza = Larghezza;
			sez.Progressiva = prog;
			sez.SezioneTipo = SezioneTipo;
			sez.coords = sez.getModelloTerreno(prog, N, Larghezza/2);
			if(sez.coords!=null)
			{
				sez.saveCoords(0,sez.coords);
				point2D[] csez = new point2D[sez.coords.Length];
				for(int i=1;i<=sez.coords.Length;i++)
				{
					// Each profile point takes x from getProg for vertex i and y from that
					// vertex's z, so the 2D profile follows the 3D polyline.
					Double cprog = csiRappresentazioneMultiLinea.getProg(sez,i,false);
					csez[i-1] = new point2D(cprog,sez.coords[i-1].z);
				}
				sez.saveCoordsSezione(csez);
				component.addNewObject(sez);
				return sez;
			}
			else return null;
		}

		/// <summary>
		/// Fewer than two points return null without adding the object; otherwise the points go to
		/// coords only, leaving CoordsSezione unset, and LinkET copies Link.
		/// </summary>
		public static csiSezioneAlveo add(csiComponent component,String Nome,String Link,point2D[] points)
		{
			csiSezioneAlveo sez = new csiSezioneAlveo(component);
			sez.createDataRow();
			sez.setDefault();
			sez.Nome = component.getNextName(576, Nome+".");
			sez.Link = Link;
			sez.LinkPos = "";
			sez.LinkET = Link;
			sez.Larghezza = 0;
			sez.Progressiva = 0;
			sez.SezioneTipo = "";
			if(points==null || points.Length<2) return null;
			sez.coords = point3D.getList3D(points);
			sez.saveCoords(0,sez.coords);
			component.addNewObject(sez);
			return sez;
		}

        /// <summary>
        /// For commands 1 and 54 in mode 0 the listed columns are Nome, Progressiva and Elemento.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 || ac.cmd == 54)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Progressiva;Elemento";
            }
            return ac;
        }
        /// <summary>
        /// Interpola is numbered one past the inherited commands, so its number moves if the base
        /// list changes.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (Object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;
            cmd = new csiActionCommand(component, this);
            cmd.cmd = list.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Interpola";
            cmd.icon = 250;
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
            return list;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String key = component.getCommandKey(getCommands(), action);
			if(key.Equals("Interpola"))
			{
				// A redraw happens only when interpolation succeeded and the sender's runtime type
				// is named edsCADView; the action counts as handled either way.
				if(interpola()) if(sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode()); 
				return true;
			}
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }



		[DisplayName("Vertice1")]
        [Description("Vertice di sinistra del canale principale")]
        [Category("I) Caratteristiche idrauliche")]
        public String mainV1 { get { return getVarS("mainV1"); } set { setVar("mainV1", value); } }

		[DisplayName("Vertice2")]
        [Description("Vertice di destra del canale principale")]
        [Category("I) Caratteristiche idrauliche")]
        public String mainV2 { get { return getVarS("mainV2"); } set { setVar("mainV2", value); } }


        /// <summary>
        /// Parses the text with the component culture and rounds to 6 decimals, e.g. 1;2.5;3;4
        /// gives (1,2.5) and (3,4); empty, 0 or single-field text returns null.
        /// </summary>
        public point2D[] loadCoordsSezione()
        {
            point2D[] coords = null;
            String val = getVarS("CoordsSezione");
            if (val == null || val.Equals("") || val.Equals("0")) return null;        
            String[] vals = val.Split(new char[] { ';' });
            if (vals.Length < 2) return null;
			coords = new point2D[vals.Length/2];
            for (int i = 1, j = 1; i <= vals.Length; i=i+2, j++)
            {
                double x = Convert.ToDouble(vals[i-1], component.csiCulture);
                double y = Convert.ToDouble(vals[i ], component.csiCulture);
                coords[j-1] = new point2D(Math.Round(x, 6), Math.Round(y, 6));
            }
            return coords;            
        }
        /// <summary>
        /// Nothing is written when the object has no data row; points are joined as x;y pairs
        /// separated by semicolons.
        /// </summary>
        public void saveCoordsSezione(point2D[] coords)
        {
            if (row == null) return;
			String val = "";	
            for (int i = 1; i <= coords.Length; i++)
            {
				if(i>1) val+=";";
				val += ExtConvert.ToString(coords[i - 1].x, 8) + ";" + ExtConvert.ToString(coords[i - 1].y, 8);
			}
            setVar("CoordsSezione",val);
        }
        [DisplayName("Dati sezione")]
        [Description("Dati della sezione")]
        [Category("C) Geometria")]
        [SdMAttribute(uSdM.m, uSdM.ft)]		
        [Position(0,1,0)]
        public point2D[] CoordsSezione
        {
            get
            {
                return loadCoordsSezione();
            }
            set
            {
                saveCoordsSezione(value);
            }
        }
		/// <summary>
		/// Interpolates each y linearly at prog, keeping the x of points1 and matching points2 by
		/// index: prog1 0, prog2 20, prog 5, y from 10 to 14 gives slope 0.2 and y 11. Returns null
		/// unless both prog2 and prog lie beyond prog1.
		/// </summary>
		public point2D[] makeSezioneInterpolata(Double prog1,point2D[] points1,Double prog2,point2D[] points2,Double prog)
		{
			Double dProg2 = prog2 - prog1;
			Double dProg  = prog - prog1;
			if(dProg2<=0 || dProg <=0) return null;
			List<point2D> coords = new List<point2D>();
			for(int i =1;i<=points1.Length;i++)
			{
				Double x = points1[i-1].x;
				Double m = (points2[i-1].y-points1[i-1].y)/dProg2;
				Double y = points1[i-1].y + m*dProg;
				coords.Add(new point2D(x,y));
			}
			return coords.ToArray();
		}
        /// <summary>
        /// The profile is replaced only when interpolation yields points; otherwise it is kept and
        /// false returned.
        /// </summary>
        public Boolean interpola(csiSezioneAlveo sez1,csiSezioneAlveo sez2)
		{
            point2D[] tmp = makeSezioneInterpolata(sez1.Progressiva,sez1.CoordsSezione,sez2.Progressiva,sez2.CoordsSezione,this.Progressiva);
            if(tmp!=null && tmp.Length>0)
			{
				saveCoordsSezione(tmp);
				return true;
			}
            else return false;
		}

        /// <summary>
        /// Sections on the same Link are sorted by Progressiva and this one, found by Nome, is
        /// filled from its immediate neighbours; with five sections the third uses the second and
        /// fourth. First, last and lists shorter than three return false.
        /// </summary>
        public Boolean interpola()
        {
			csiObject[] list = component.getObjectsFS(576,"Link='"+Link+"'","Progressiva");
            if (list != null && list.Length >= 3)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    if (i >1 && i< list.Length)
                    {
                        if (list[i-1].getVarS("Nome") == Nome)
                        {
                            return interpola(((csiSezioneAlveo)list[i - 2]), ((csiSezioneAlveo)list[i]));
                        }
                    }
                }
            }
            return false;
        }
		/// <summary>
		/// Returns the first section whose LocalProg matches prog at 2 decimals and whose non-empty
		/// Link equals linkElemento, e.g. prog 12.344 matches 12.34; null when none does.
		/// </summary>
		public static csiSezioneAlveo find(csiComponent component,String linkElemento,Double prog)
		{
			csiObject[] list = component.getObjects(576);
			foreach(csiObject lo in list)
			{
				if(Math.Round(lo.getVarD("LocalProg"),2)==Math.Round(prog,2) && !lo.Link.Equals(""))
				{
					csiObject o1 = csiObjectLink.getCsiObject(component,linkElemento);
					csiObject o2 = csiObjectLink.getCsiObject(component,lo.Link);
					if(linkElemento.Equals(lo.Link)) return (csiSezioneAlveo)lo;
				}
			}
			return null;
		}

		[DisplayName("Xo")]
		[Description("Disassamento di progetto")]
		[Category("S) Briglia")]
        public Double Xo { get { return getVarD("Xo"); } set { setVar("Xo", value); } }

		[DisplayName("Quota di progetto")]
		[Description("Quota di progetto")]
		[Category("S) Briglia")]
        public Double Qp { get { return getVarD("Qp"); } set { setVar("Qp", value); } }
	}
}
