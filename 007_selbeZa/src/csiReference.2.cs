/*
 * Models a point-placed reference (type code 109) that can be linked to another element and that
 * points to a resource: an image, a drawing file, a web address or another path. Its properties
 * are stored as named variables through getVarS and setVar. The nested converter serves the Tipo
 * and Categoria dropdowns from static lists that init fills from the component and its tipologie
 * archive. getCommands builds an action list that ExecuteAction maps back by title: Origine opens
 * a file picker and Apri dispatches open by the resource's extension or prefix. Placement and
 * shapes go to csiRappresentazionePunto, as does drawing when the view matches LinkView; otherwise
 * the linked element draws the reference.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class csiReference : csiElement
    {
        /// <summary>
        /// Skips init, so the static choice lists are not refreshed; the two-argument constructor
        /// runs it.
        /// </summary>
        public csiReference(csiComponent component)
            : base(component, 0)
        { }
        public csiReference(csiComponent component, int index)
            : base(component, index)
        { init(); }
        /// <summary>
        /// Gives the reference the next free name for type 109, fills an empty Categoria with "(non
        /// assegnato)" and copies the static default Link and LinkView.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(109, "");
            if (Categoria.Equals(""))
                Categoria = "(non assegnato)";

            setVarS("Link", _DefaultLink);
            setVarS("LinkView", _DefaultLinkView);
        }


        public override void init()
        {
            base.init();
            // The lists are static, so running init on any instance changes the dropdowns of every
            // instance.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 268, "Descrizione", false);
            if (component.cmpTipologie != null)
                _ListofTipoReference = component.cmpTipologie.fillStringList(_ListofTipoReference, 262, "Nome", "Categoria", "Riferimenti", false);
            
            // Falls back to a single "Generico" entry so that Tipo's getter, which reads element
            // 0, always has a default. Without cmpTipologie the previous list is kept.
            if (_ListofTipoReference == null || _ListofTipoReference.Length == 0)
                _ListofTipoReference = new string[] { "Generico" };
        }

        public override string objectName()
        {
            return "Riferimento";
        }
        public override string objectListName()
        {
            return "Riferimenti";
        }

        public override int csiType()
        {
            return 109;
        }
        public override int csiParent()
        {
            return 268;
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
        /// Only mode 0 allows external data.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;
            return false;
        }

        /// <summary>
        /// On insert, a Nome already used by type 109 fails first. In any mode an empty Nome fails.
        /// Otherwise the check passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome riferimento già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Shows Descrizione when it is set, otherwise "Tipo: Nome", for example "Foto: R1".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string sRitorno = "";
            if (Descrizione.Equals(""))
            {
                sRitorno += Tipo + ": " + Nome;
            }
            else
               sRitorno += Descrizione;
            return sRitorno;
        }

      

        /// <summary>
        /// Tipologia is always hidden. A Nota also hides Data, path and Risorsa, and a Disegno or
        /// File hides Data.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lista = new List<string>();
            lista.AddRange(new string[] { "Tipologia" });
            if (Tipo.Equals("Nota"))
                lista.AddRange(new string[] { "Data", "path", "Risorsa" });
            else if (Tipo.Equals("Disegno") || Tipo.Equals("File"))
                lista.AddRange(new string[] { "Data" });
            return lista.ToArray();
        }
        
        /// <summary>
        /// The layer is the component prefix plus "Riferimento." and the kind, such as
        /// "Riferimento.Foto". When the object's style names a layer, that name replaces the whole
        /// suffix.
        /// </summary>
        public override string getLayerName(csiDrawMode mode)
        {
            csiStile stile = component.getStile(Stile);
            string sName = component.getPrefixLayer() + "Riferimento." + Tipo;
            if (stile != null && !stile.Layer.Equals(""))
                sName = component.getPrefixLayer() + stile.Layer;
            return sName;
        }

        /// <summary>
        /// Creates, defaults and registers a reference at pt. The data row must exist before
        /// setDefault writes variables. The name built from Radix replaces the one setDefault
        /// chose. A null linkElem keeps the default Link.
        /// </summary>
        public static csiReference add(csiComponent component, csiObject linkElem, string LinkView, point3D pt, string Tipo, string Radix, double rotZ)
        {
            csiReference rif = new csiReference(component);
            rif.createDataRow();
            rif.setDefault();
            rif.Nome = component.getNextName(109, Radix);
            rif.Tipo = Tipo;
            if (linkElem != null)
                rif.Link = linkElem.getLink();
            rif.setVar("LinkView", LinkView);
            rif.setPoint(0, pt);
            component.addNewObject(rif);
            return rif;
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazionePunto.setLocation((csiProduct)this, mode, X, Y, Z);
        }

        /// <summary>
        /// Expands %INSTALLDIR% in Risorsa and returns the result unchanged if it is rooted.
        /// Otherwise it is appended to getActiveFileName(3) with a trailing backslash, so Risorsa
        /// "foto" gives that path plus "foto\". An empty Risorsa returns the path alone.
        /// </summary>
        public string getPath()
        {
            string pathname = "";

            string filename = Risorsa.Replace("%INSTALLDIR%", component.edsPath);
            if (Path.IsPathRooted(filename))
                return filename;

            if (!filename.Equals(""))
                pathname = component.getActiveFileName(3)+filename+@"\";
            else
                pathname = component.getActiveFileName(3);
            return pathname;
        }

        /// <summary>
        /// The dialog starts in the active file folder, and an empty result leaves Risorsa
        /// unchanged.
        /// </summary>
        public void selezionaOrigine()
        {
            string path = component.getActiveFileName(3);
            string filename = csiActionCommand.OpenFileDialog(component, this, "Seleziona origine", "Immagini(*.jpg;*.png;*.bmp)|*.jpg;*.png;*.bmp|Video(*.avi)|*.avi", path);
            if (!filename.Equals(""))
                Risorsa = filename;
        }

        /// <summary>
        /// Dispatches on the extension, compared case-sensitively. .jpg, .png and .bmp open in the
        /// media viewer, and .dwg and .dxf open the CAD view. An "http" prefix becomes a web link
        /// command, and anything else becomes a settoobj command carrying this object's ID and
        /// Risorsa.
        /// </summary>
        public void open()
        {
            string ext = System.IO.Path.GetExtension(Risorsa);
            if (ext.Equals(".jpg") || ext.Equals(".png") || ext.Equals(".bmp"))
            {
                csiActionCommand.ShowMedia(component, this, Nome + " " + Descrizione, Risorsa);
            }
            else if (ext.Equals(".dwg") || ext.Equals(".dxf"))
            {
                // checkSingleObj runs first so that object 1 of type 159 can be found; the CAD
                // view opens only if that object exists.
                component.checkSingleObj(159);
                csiDisegno disegno = (csiDisegno)component.getObject(159, 1);
                if (disegno != null)
                {
                    csiActionCommand.ShowCAD(component, this, 159, 0, 0);
                }
            }
            else if (Risorsa.StartsWith("http"))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = (int)Stile.cmdStandard.weblinkfile;
                ac.title = Descrizione;
                ac.filename = Risorsa;
                component.switchCommand(ac);
            }
            else
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = (int)Stile.cmdStandard.settoobj;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.filename = Risorsa;
                component.switchCommand(ac);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string LinkView
        {
            get
            {
                return getVarS("LinkView");
            }
        }


        /// <summary>
        /// Serves both Tipo and Categoria from the static lists and gives any other property null.
        /// Because the values are exclusive, only listed entries can be chosen.
        /// </summary>
        public class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            { return true; }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoReference);
                else if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofCategorie);
                return null;
            }
        }
        /// <summary>
        /// Copied into each new reference by setDefault, so a change affects only references
        /// created afterwards.
        /// </summary>
        public static string _DefaultLink = "";
        public static string _DefaultLinkView = "";


        [System.ComponentModel.Description("Categoria")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(2, 2, 0)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get
            {
                return getVarS("Categoria");
            }
            set
            {
                setVar("Categoria", value);
            }
        }
        public static string[] _ListofCategorie = null;


        [System.ComponentModel.Description("Data")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, -1)]
        public DateTime Data
        {
            get
            {
                return getVarDateTime("Data");
            }
            set
            {
                setVar("Data", value);
            }
        }

        [System.ComponentModel.Description("Tipologia del riferimento")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Tipo
        {
            get
            {
                // Passes the first entry of the kind list to getCheckString as the default.
                return getCheckString("Tipo", _ListofTipoReference[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        private static string[] _ListofTipoReference = new string[] { "Nota", "Evento", "Foto", "Video", "File", "Cartella", "Link", "Disegno" };

        [System.ComponentModel.Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Origine risorsa")]
        [System.ComponentModel.Description("Localizzazione della risorsa associata path/url")]
        [System.ComponentModel.Category("A) Generale")]
        public string Risorsa
        {
            get { return getVarS("Risorsa"); }
            set
            {
                setVar("Risorsa", value);
            }
        }

        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione del riferimento")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [System.ComponentModel.Description("Path")]
        [System.ComponentModel.Category("A) Generale")]
        public string path
        {
            // Only a Cartella resolves to a real path; every other kind shows "(non disponibile)".
            get
            {
                if (Tipo.Equals("Cartella"))
                    return getPath();
                else
                    return "(non disponibile)";
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DisplayName("Associato a")]
        [System.ComponentModel.Category("A) Generale")]
        public string Elemento
        {
            // Resolves Link to the linked object's link name and also writes that value into the
            // Elemento variable. An empty or unresolvable Link writes "". The getter returns
            // whatever setVarS returns.
            get
            {
                string value = "";
                if (!Link.Equals(""))
                {
                    csiObject elem = csiObjectLink.getCsiObject(component, Link);
                    if (!Object.Equals(elem, null))
                        value = elem.getLinkName();
                    
                }
                return setVarS("Elemento", value);
            }
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {            
            // For command 1, list modes 0 and 1 get the same column set.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Descrizione;Elemento;LinkView";
                else if (ac.mode == 1)
                    ac.columns = "Nome;Descrizione;Elemento;LinkView";
            }
            return ac;
        }

        /// <summary>
        /// Adds commands to the base set, keyed by title, so a title already present would make Add
        /// throw. Origine is added for the listed kinds, a Link text editor for WEBLINK, a Data
        /// editor unless the kind is NOTE, a Descrizione editor always, and Apri when Risorsa is an
        /// existing file or starts with "http".
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand ac = null;
            if (Tipo.Equals("IMAGE") || Tipo.Equals("VIDEO") || Tipo.Equals("DOC") || Tipo.Equals("FOLDER"))
            {
                ac = new csiActionCommand(component, this);
                // Takes the next number after the commands already present. ExecuteAction finds
                // the command again by title, so the numbering must come out the same on both
                // calls.
                ac.cmd = commands.Count + 1;
                ac.bSend2obj = true;
                ac.icon = 321;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Origine";
                ac.bDataListView = true;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bRefreshView = false;
                commands.Add(ac.title, ac);
            }
            else if (Tipo.Equals("WEBLINK"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = (int)Stile.cmdStandard.textedit;
                ac.icon = 469;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Link";
                ac.propertyName = "Risorsa";
                ac.text = Risorsa;
                ac.bCADView = true;
                ac.bRefreshView = false;
                commands.Add(ac.title, ac);
            }            
            if (!Tipo.Equals("NOTE"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = (int)Stile.cmdStandard.dateedit;
                ac.icon = 85;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Data";
                ac.propertyName = "Data";
                ac.text = Data.ToShortDateString();
                ac.bCADView = true;
                ac.bRefreshView = false;
                commands.Add(ac.title, ac);
            }
            ac = new csiActionCommand(component, this);
            ac.cmd = (int)Stile.cmdStandard.textedit;
            ac.icon = 347;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Descrizione";
            ac.propertyName = "Descrizione";
            ac.text = Descrizione;
            ac.bCADView = true;
            ac.bRefreshView = false;
            commands.Add(ac.title, ac);
            
            if (System.IO.File.Exists(Risorsa) || Risorsa.StartsWith("http"))
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = commands.Count+1;
                ac.bSend2obj = true;
                ac.icon = 297;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Apri";
                ac.bDataListView = true;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bRefreshView = false;
                commands.Add(ac.title, ac);
            }
            return commands;
        }

        /// <summary>
        /// Rebuilds the command list to map action back to a title. Apri's presence depends on
        /// Risorsa, so the mapping holds only while Risorsa is unchanged. Unmatched actions go to
        /// the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string sCommandSymbol = component.getCommandKey(getCommands(), action);
            if (sCommandSymbol.Equals("Origine"))
            {
                selezionaOrigine();
                return true;
            }
            else if (sCommandSymbol.Equals("Apri"))
            {
                open();
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape3D(this, mode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            // When the view differs from LinkView, the linked element draws the reference. A
            // lookup that throws, or an element that is not a csiProduct, skips drawing
            // altogether.
            if (mode.getLinkView() != LinkView)
            {
                csiProduct obj = null;
                try
                {
                    obj = (csiProduct)csiObjectLink.getCsiObject(component, Elemento);
                }
                catch
                {
                    return;
                }
                if (obj != null)
                    obj.drawReference(mode, this);
            }
            else
                csiRappresentazionePunto.draw2D(this, mode);
        }
    }
}
