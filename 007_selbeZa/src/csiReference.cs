/*
 * A reference element placed at a point, such as a note, photo, file, folder, link or drawing,
 * tied to another object through its Link value. Tipo decides which properties are hidden, which
 * commands getCommands offers and how open shows the resource. Placement, shapes and drawing go
 * through csiRappresentazionePunto. The type and category lists are static and shared by all
 * instances: init refreshes them from the component's tables, and objStringConverter serves them
 * as drop-down choices. ExecuteAction rebuilds the command list to map an action number back to
 * its title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using Newtonsoft.Json;

using System.Drawing.Text;

namespace selbeZa
{
	//Riferimenti
    public class csiReference: csiElement
	{
        /// <summary>
        /// Static defaults copied into Link and LinkView by every setDefault call, so changing them
        /// affects references created afterwards.
        /// </summary>
        public static string _DefaultLink = ""; //id documento protocollo (elementid)
        public static string _DefaultLinkView = "";
        /// <summary>
        /// Filled by init; stays null until some instance has been initialised.
        /// </summary>
        public static string[] _ListofCategorie = null;
        /// <summary>
        /// Starting type list. init may replace it with names from cmpTipologie, or with the single
        /// entry "Generico" when that comes back empty.
        /// </summary>
        private static string[] _ListofTipoReference = new string[] { "Nota", "Evento", "Foto", "Video", "File","Cartella","Link","Disegno"};



        /// <summary>
        /// Property grid converter. Exclusive standard values turn Tipo and Categoria into fixed
        /// drop-down lists, while other properties get no list.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {

                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipoReference);
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);
                return null;
             }
        }

        /// <summary>
        /// This constructor skips init, unlike the one below, so it does not refresh the static
        /// lists.
        /// </summary>
        public csiReference(csiComponent  component) : base(component, 0)	{}
		public csiReference(csiComponent component,int index) : base(component,index){this.init();}
        /// <summary>
        /// Assigns the next free reference name, fills an empty Categoria with "(non assegnato)"
        /// and copies in the static default links.
        /// </summary>
        public override void setDefault()
		{
			base.setDefault ();
            this.Nome = component.getNextName(csiDataType.OBJECT_REFERENCE, "");
            if (this.Categoria.Equals(""))
                this.Categoria = "(non assegnato)";
            this.setVarS("Link", _DefaultLink);
            this.setVarS("LinkView", _DefaultLinkView);
                
		}
        public override void init()
		{
			base.init ();
            // The shared lists are refreshed each time any reference is initialised, so every
            // instance sees the latest categories and types.
            _ListofCategorie =  component.fillStringList (_ListofCategorie, csiDataType.TAB_REFERENCE_CATEGORY, "Descrizione", false);
            if (component.cmpTipologie != null)
                _ListofTipoReference = component.cmpTipologie.fillStringList(_ListofTipoReference, csiDataType.TAB_TYPE_OBJECT,"Nome", "Categoria", "Riferimenti",false);
            // Keeps at least one entry, because the Tipo getter reads _ListofTipoReference[0].
            if (_ListofTipoReference == null || _ListofTipoReference.Length == 0)
                _ListofTipoReference = new string[] { "Generico" };
		}
        public override string objectName()
		{ 
			return "Riferimento"; 
		}
        public override string objectListName () 
		{ 
			return "Riferimenti"; 
		}
        public override int csiType() 
		{ 
			return csiDataType.OBJECT_REFERENCE; 
		}
        /// <summary>
        /// The parent is the reference category table, joined by this object's Categoria to that
        /// table's Descrizione column.
        /// </summary>
        public override int csiParent ()
        {
            return csiDataType.TAB_REFERENCE_CATEGORY;
        }
        public override string[] csiParentRelation()
        {
            return new string[] { "Categoria", "Descrizione" };
        }
        public override int getIcon(int mode)
		{
			return 251;
		}

        /// <summary>
        /// External data loading is allowed only in mode 0.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;
            return false;
        }

        /// <summary>
        /// On insert, the name must not already exist for this type; an empty name fails in every
        /// mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
		{
			if(mode==checkMode.insert)
			{
                if (component.getDataCount(this.csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome riferimento già utilizzato");
			}
            if (this.Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
			return csiCheck.getTrue();
		}


        
        /// <summary>
        /// Shows Descrizione when it is set, otherwise "Tipo: Nome", such as "Foto: R1".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string r = "";
            if (this.Descrizione.Equals(""))
                r += this.Tipo + ": " + this.Nome;
            else
                r += this.Descrizione ;
            return r;

        }

        /// <summary>
        /// Tipologia is always hidden. Nota also hides Data, path and Risorsa, while Disegno and
        /// File hide only Data.
        /// </summary>
        public override string[] getHideProperties()
		{
            List<string> v = new List<string>();
			v.AddRange(new string[]{"Tipologia"});

            if (Tipo.Equals("Nota"))
            {
                v.AddRange(new string[] { "Data", "path", "Risorsa"});
            }
            else if (Tipo.Equals("Disegno")||(Tipo.Equals("File")))
            {
                v.AddRange(new string[] {"Data"});
            }

            return v.ToArray();
		}

        /// <summary>
        /// The layer defaults to prefix + "Riferimento." + Tipo, for example "Riferimento.Foto"
        /// with an empty prefix. A style with a non-empty Layer replaces the part after the prefix.
        /// </summary>
        public override string getLayerName(csiDrawMode mode)
        {
            csiStile s = component.getStile(Stile);
            string layerName = component.getPrefixLayer() + "Riferimento." + Tipo;
            if ((s != null) && (!s.Layer.Equals("")))
                layerName = component.getPrefixLayer() + s.Layer;
            return layerName;
        }

        /// <summary>
        /// Creates and registers a reference at pt. The data row is created before setDefault, the
        /// name is built from Radix, and Link is copied only when linkElem is not null.
        /// </summary>
        public static csiReference add(csiComponent  component, csiObject  linkElem, string LinkView, point3D pt, string Tipo, string Radix,double rotZ)
        {
            csiReference r = new csiReference(component);
            r.createDataRow ();
            r.setDefault ();
            r.Nome = component.getNextName (csiDataType.OBJECT_REFERENCE,Radix);
            r.Tipo = (string)Tipo;
            if (!object.Equals(linkElem, null))
                r.Link = linkElem.getLink();
            r.setVar("LinkView", (string)LinkView);
            r.setPoint(0, pt);
            component.addNewObject(r);
            return r;
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }


        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this,req);
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
        }
        
        [Description("Categoria")]
        [Category("A) Generale")]
        [Position(2, 2, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get{ return this.getVarS("Categoria");}
            set{this.setVar("Categoria",(object) value );}
        }
        [Description("Data")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public DateTime Data
        {
            get { return this.getVarDateTime("Data"); }
            set{this.setVar("Data",(object) value );}
        }
        [Description("Tipologia del riferimento")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        public string Tipo
        {
            get{
                // Passes the first entry of the shared type list to getCheckString along with the
                // stored Tipo.
                string tipo =getCheckString("Tipo",_ListofTipoReference[0]); 
                return tipo;
            }
            set { 
                setVar("Tipo", (object)value); 
            }
        }

        [Editor(typeof(edsReferenceFileNameEditor), typeof(UITypeEditor))]
        [DisplayName("Origine risorsa")]
        [Description("Localizzazione della risorsa associata path/url")]
        [Category("A) Generale")]
        public string Risorsa
        {
            
            get { return this.getVarS("Risorsa"); }
            set { this.setVar("Risorsa", (object)value); }

        }
        [Editor(typeof (edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione del riferimento")]
        [Category("A) Generale")]
        public string Descrizione
        {
            
            get { return this.getVarS("Descrizione"); }
            set { this.setVar("Descrizione", (object)value); }
            
        }
        [Description("Path")]
        [Category("A) Generale")]
        public string path
        {
            // Only a Cartella reference shows its resolved folder path; every other type shows
            // "(non disponibile)".
            get
            {
                if (Tipo.Equals("Cartella"))
                {
                    return getPath();
                }
                return "(non disponibile)";
            }
        }

        [Browsable(false)]
        public string LinkView
        {
            get
            {
                return this.getVarS("LinkView");
            }
        }

        [DisplayName("Associato a")]
        [Category("A) Generale")]
        [Browsable(false)]
        public string Elemento
        {
            // Resolves Link to the linked object's link name and writes it into the Elemento
            // variable, storing "" when Link is empty or unresolved; the getter returns what
            // setVarS gives back.
            get
            {
                string elem = "";
                if (!Link.Equals(""))
                {
                    csiObject elemento = csiObjectLink.getCsiObject(component, Link);
                    if (!object.Equals(elemento, null))
                        elem = elemento.getLinkName();
                }
                return setVarS("Elemento",elem);
            }
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {

            // For command 1, modes 0 and 1 both receive the same list columns.
            if(ac.cmd==1)
            {
                if(ac.mode==0)
                {
                    ac.columns = "Nome;Descrizione;Elemento;LinkView";

                }
                else if (ac.mode == 1) //layout Multiview
                {
                    ac.columns = "Nome;Descrizione;Elemento;LinkView";

                }

            }
            return ac;
        }
        /// <summary>
        /// Adds commands to the base list keyed by title. These titles must not repeat any from
        /// base.getCommands, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            
            Dictionary<string,csiActionCommand> actions = base.getCommands();
            csiActionCommand acRisorsa = null;
            // "Origine" is offered only for Tipo IMAGE, VIDEO, DOC or FOLDER, and "Link" only for
            // WEBLINK; the comparisons are exact and case-sensitive.
            if (Tipo.Equals("IMAGE") || Tipo.Equals("VIDEO") || Tipo.Equals("DOC") || Tipo.Equals("FOLDER"))
            {
                acRisorsa = new csiActionCommand(component, this);
                // The command number is the list size at this point, so with 3 base commands
                // Origine gets 4. ExecuteAction rebuilds the list the same way, so the number
                // stays valid only while Tipo and Risorsa are unchanged.
                acRisorsa.cmd = actions.Count + 1;
                acRisorsa.bSend2obj = true;
                acRisorsa.icon = 321;
                acRisorsa.ot_type = this.csiType();
                acRisorsa.objID = this.ID;
                acRisorsa.title = "Origine";
                acRisorsa.bDataListView = true;
                acRisorsa.bDataEditView = true;
                acRisorsa.bCADView = true;
                acRisorsa.bRefreshView = false;
                actions.Add(acRisorsa.title, acRisorsa);
            }
            else if (Tipo.Equals("WEBLINK"))
            {
                acRisorsa = new csiActionCommand(component, this);
                acRisorsa.cmd = 77;                
                acRisorsa.icon = 469;
                acRisorsa.ot_type = this.csiType();
                acRisorsa.objID = this.ID;
                acRisorsa.title = "Link";
                acRisorsa.propertyName = "Risorsa";
                acRisorsa.text = Risorsa;
                acRisorsa.bCADView = true;
                acRisorsa.bRefreshView = false;
                actions.Add(acRisorsa.title, acRisorsa);
            }
            // "Data" is added for every Tipo except exactly "NOTE".
            if (!Tipo.Equals("NOTE"))
            {
                acRisorsa = new csiActionCommand(component, this);
                acRisorsa.cmd = 74;
                acRisorsa.icon = 85;
                acRisorsa.ot_type = this.csiType();
                acRisorsa.objID = this.ID;
                acRisorsa.title = "Data";
                acRisorsa.propertyName = "Data";
                acRisorsa.text = Data.ToShortDateString();
                acRisorsa.bCADView = true;
                acRisorsa.bRefreshView = false;
                actions.Add(acRisorsa.title, acRisorsa);
            }
            acRisorsa = new csiActionCommand(component, this);
            acRisorsa.cmd = 77;
            acRisorsa.icon = 347;
            acRisorsa.ot_type = this.csiType();
            acRisorsa.objID = this.ID;
            acRisorsa.title = "Descrizione";
            acRisorsa.propertyName = "Descrizione";
            acRisorsa.text = Descrizione;
            acRisorsa.bCADView = true;
            acRisorsa.bRefreshView = false;
            actions.Add(acRisorsa.title, acRisorsa);

            // "Apri" appears only when Risorsa is an existing file or starts with "http", and it
            // is numbered after all earlier entries. For example, 3 base commands plus Data and
            // Descrizione give it 6.
            if (File.Exists(Risorsa) || Risorsa.StartsWith("http"))
            {
                acRisorsa = new csiActionCommand(component, this);
                acRisorsa.cmd = actions.Count + 1;
                acRisorsa.bSend2obj = true;
                acRisorsa.icon = 297;
                acRisorsa.ot_type = this.csiType();
                acRisorsa.objID = this.ID;
                acRisorsa.title = "Apri";
                acRisorsa.bDataListView = true;
                acRisorsa.bDataEditView = true;
                acRisorsa.bCADView = true;
                acRisorsa.bRefreshView = false;
                actions.Add(acRisorsa.title, acRisorsa);
            }
            return actions;
        }

        /// <summary>
        /// Maps the action number to a title through a freshly built getCommands list. Origine and
        /// Apri are handled here, and everything else goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {

            string nameCommand = component.getCommandKey(getCommands(), action);
            if (nameCommand.Equals("Origine"))
            {
                selezionaOrigine();
                return true;
            }
            if (nameCommand.Equals("Apri"))
            {
                open();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Replaces %INSTALLDIR% with the install path, and a rooted result is returned as it is.
        /// Otherwise the result is appended to the active file's folder with a trailing backslash,
        /// and an empty Risorsa gives that folder alone. For example, Risorsa "foto" gives the
        /// active folder followed by "foto\".
        /// </summary>
        public string getPath()
        {
            string pathRis="";
            //transform %INSTALLDIR% in installation path
            string g1 = this.Risorsa.Replace("%INSTALLDIR%", this.component.edsPath);
            if (Path.IsPathRooted(g1))
            {
                return g1;
            }
            if (!g1.Equals(""))
                pathRis = component.getActiveFileName(bFormatType.PATH) + g1 + "\\";
            else
                pathRis = component.getActiveFileName(bFormatType.PATH);
            return pathRis;

        }
        public void selezionaOrigine()
        {
            string path = component.getActiveFileName(bFormatType.PATH);
            // Offers images and .avi files, starting in the active file's folder; an empty result
            // such as a cancel leaves Risorsa untouched.
            string filename = csiActionCommand.OpenFileDialog(component, (object)this, "Seleziona origine", "Immagini(*.jpg;*.png;*.bmp)|*.jpg;*.png;*.bmp|Video(*.avi)|*.avi", path);
            if (!filename.Equals(""))
                this.Risorsa = filename;
        }

        /// <summary>
        /// Chooses a viewer from the extension of Risorsa using exact, case-sensitive matches.
        /// .jpg, .png and .bmp go to the media viewer and .dwg and .dxf to the CAD view. Text
        /// starting with "http" goes to command 48, and anything else goes to command 3 with the
        /// file name, so ".JPG" falls to that last case.
        /// </summary>
        public void open()
        {
            string ext = Path.GetExtension(this.Risorsa);
            if (ext.Equals(".jpg") || (ext.Equals(".png")) || (ext.Equals(".bmp")))
            {
                csiActionCommand.ShowMedia(component,this, this.Nome + " " + this.Descrizione, this.Risorsa);
                return;
            }
            else
                if (ext.Equals(".dwg") || (ext.Equals(".dxf")))
            {
                // A single drawing object is ensured first and the one at index 1 is fetched; if
                // it is null, nothing is shown.
                component.checkSingleObj(csiDataType.OBJECT_DRAWING);
                csiDisegno d =(csiDisegno) component.getObject(csiDataType.OBJECT_DRAWING, 1);
                if (d != null)
                {
                    csiActionCommand.ShowCAD(component, this, csiDataType.OBJECT_DRAWING, 0, 0);
                    return;
                }
            }
            else
                if (this.Risorsa.StartsWith("http"))
            {
                csiActionCommand ac1 = new csiActionCommand(component, this);
                ac1.cmd = 48;
                ac1.title = this.Descrizione;
                ac1.filename = this.Risorsa;
                component.switchCommand(ac1);
                return;

            }
                else
            {      
                csiActionCommand ac = new csiActionCommand (component,this);
                ac.cmd = 3;
                ac.ot_type = this.csiType ();
                ac.objID = this.ID;
                ac.filename = this.Risorsa;
                component.switchCommand (ac);
            }

        }







        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape3D(this, mode, rif);
        }
        /// <summary>
        /// When the current view is not this reference's LinkView, the object resolved from
        /// Elemento and cast to csiProduct draws the reference itself, and a failed lookup or cast
        /// draws nothing. Otherwise the point representation is drawn.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {

            if (mode.getLinkView() != LinkView)
            {

                csiProduct elemento = null;
                try
                {
                    elemento = (csiProduct)csiObjectLink.getCsiObject(component, Elemento);
                }
                catch
                {
                    return;
                }
                if (elemento != null)
                    elemento.drawReference(mode,this);
                return;
            }
            csiRappresentazionePunto.draw2D(this, mode);
        }
	}
}
