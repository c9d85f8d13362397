using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace selbeZa
{
    /// <summary>
    /// Base for model objects. Values are read and written by column name in a DataRow. When index
    /// is above 0 that is the component row for csiType() and index; otherwise it is the object's
    /// own row field. Property metadata comes from attributes on subclass properties, which are
    /// matched by the attribute's simple type name.
    /// </summary>
    public partial class csiObject : ICsiObject, IObjectEditor
   , ICustomTypeDescriptor, IDisposable, IConfigurableElement
    {
        /// <summary>
        /// 
        /// </summary>
        public enum checkMode
        {
            update,
            insert,
            delete,
            verify,
            chart,
            input
        }

        /// <summary>
        /// filtro nella ricerca unificata
        /// </summary>
        public static string filter = "";

        #region "Extended Properties"
        public static bool bHideReadOnly = false;
        public static bool bHideSettingsCategory = false;
        public static bool bHideAutomaticWriteMode = false;
        #endregion

        /// <summary>
        /// 
        /// </summary>
        public class csiNewObjectRequest
        {
            /// <summary>
            /// view in cui ho richiesto di creare oggetti
            /// </summary>
            public IEdsView view;

            /// <summary>
            /// parent da cui ho richiesto di creare nuovi oggetti
            /// </summary>
            public csiObject objParent;

            /// <summary>
            /// attiva la modalità interrogazione: se false aggiunge subito un oggetto alla lista
            /// </summary>
            public bool bQuery;

            /// <summary>
            /// query sulla nuova selezione
            /// </summary>
            public string query = "";

            /// <summary>
            /// variabili che vado a restituire alla funzione chiamante
            /// </summary>
            public Dictionary<string, string> vars = new Dictionary<string, string>();

            /// <summary>
            /// comando che ha generato la nuova richiesta
            /// </summary>
            public csiActionCommand ac;

            /// <summary>
            /// 
            /// </summary>
            public csiNewObjectRequest()
            {
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="view">view da cui proviene la richiesta</param>
            /// <param name="objParent"></param>
            public csiNewObjectRequest(IEdsView view, csiObject objParent)
            {
                this.view = view;
                this.objParent = objParent;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="view"></param>
            /// <param name="objParent"></param>
            /// <param name="bQuery"></param>
            /// <param name="query"></param>
            public csiNewObjectRequest(IEdsView view, csiObject objParent, bool bQuery, string query)
            {
                this.view = view;
                this.objParent = objParent;
                this.bQuery = bQuery;
                this.query = query;
            }
        }

        /// <summary>
        /// indice dell'oggetto nel collection componente
        /// </summary>
        public int index;

        /// <summary>
        /// CSI component
        /// </summary>
        [NonSerialized]
        public csiComponent component;

        /// <summary>
        /// riga del database
        /// </summary>
        [NonSerialized]
        public DataRow row;

        /// <summary>
        /// file della documentazione
        /// </summary>
        protected string helpResource;

        /// <summary>
        /// Shared default returned by osnapmode for every object that does not override it;
        /// changing it affects them all.
        /// </summary>
        public static int OSnapMode = 55;

        [NonSerialized]
        public csiSwapData swap = new csiSwapData();

        /// <summary>
        /// oggetto corrente della lista
        /// </summary>
        public int current = 0;

        ///<summary>
        /// non usata in questa libreria!
        /// </summary>
        public bool bNotExtendedCopy = false;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        public csiObject(csiComponent component)
        {
            this.component = component;
            // Index 0 keeps the object detached: values go to its own row and range checks are
            // skipped until an index is set.
            index = 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiObject(csiComponent component, int index)
        {
            this.component = component;
            this.index = index;
        }

        /// <summary>
        /// 
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string getObjectName()
        {
            return "";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        public void setObjectName(string name)
        {
        }


        #region custom descriptor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pd"></param>
        /// <returns></returns>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="editorBaseType"></param>
        /// <returns></returns>
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// questa funzione deve essere identica alla getProperties di CSIMastro
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            string description = "";
            // Starts from the real properties of the type. Passing true skips this custom
            // descriptor, so the call does not come back into this method.
            PropertyDescriptorCollection hardProperties = TypeDescriptor.GetProperties(this, attributes, true);
            Attribute ab = new BrowsableAttribute(true);
            bool bBrowsable = attributes != null && attributes.Contains(ab);

            List<PropertyDescriptor> v = new List<PropertyDescriptor>();
            string[] hideProperties = getHideProperties();
            foreach (PropertyDescriptor p in hardProperties)
            {
                int pos = -1;
                // bench decides whether the property is kept. The hide switches are static, so
                // setting one hides the matching properties in every object's editor at once.
                bool bench = true;
                if (bHideReadOnly && p.IsReadOnly)
                {
                    bench = false;
                }
				// The category is matched as an exact string, so a property in a category spelled
				// any other way stays visible.
				if (bHideSettingsCategory && p.Category.Equals("I) Impostazioni"))
				{
					bench = false;
				}
				// Subclasses hide the Tipologia property by returning false from showTipologia.
				if (p.Name.Equals("Tipologia") && !showTipologia())
				{
					bench = false;
				}
				// Translation runs only for properties still kept, and only when the component has
				// a language set that differs from language(), which is IT-it unless overridden.
				bool bLangOk = bench && !component.language.Equals("") && language() != component.language;

                //
                //aggiorna nuove properties
                //
                foreach (Attribute a in p.Attributes)
                {
                    // Attributes are scanned in the order reflection returns them. A break ends
                    // the scan, so an attribute met after a handled WriteMode or an Extended
                    // attribute, such as a Position, is not applied. With bHideAutomaticWriteMode
                    // set, a WriteMode of automatico hides the property and any other WriteMode
                    // keeps it.
                    if (bHideAutomaticWriteMode && a.GetType().Name.Equals("WriteModeAttribute"))
                    {
                        if (((WriteModeAttribute)a).tipo != writeMode.automatico)
                        {
                            break;
                        }
                        bench = false;
                        break;
                    }
                    else if (a.GetType().Name.Equals("ExtendedAttribute"))
                    {
                        // A non-extended property stays visible. An extended one is hidden unless
                        // the csiDataEditInfo found for this object type has ProprietàEstese set;
                        // if none is found it stays hidden.
                        if (!((ExtendedAttribute)a).bEsteso)
                        {
                            break;
                        }
                        bench = false;
                        csiDataEditInfo DataInfo = (csiDataEditInfo)component.getObject(303, "objType", csiType().ToString());
                        if (DataInfo == null)
                        {
                            break;
                        }
                        bench = DataInfo.ProprietàEstese;
                        break;
                    }

                    //posizionamento
                    else if (a.GetType().Name.Equals("PositionAttribute"))
                    {
                        // Positions are 1-based. Zero or a negative value leaves the property in
                        // arrival order.
                        pos = ((PositionAttribute)a).prop_pos;
                        continue;
                    }
                    else if (bLangOk && a.GetType().Name.Equals("DisplayNameAttribute"))
                    {
                        component.translateDescription(objectName() + "." + p.Name, p.DisplayName);
                        continue;
                    }
                    else if (bLangOk && a.GetType().Name.Equals("UDescriptionAttribute"))
                    {
                        // The translated text is written into the attribute instance, so the
                        // editor shows the updated description.
                        description = component.translateDescription(objectName() + "." + p.Name, p.Description);
                        UDescriptionAttribute at = (UDescriptionAttribute)a;
                        at.Update(description);
                        continue;
                    }else if(a.GetType().Name.Equals("WDescriptionAttribute"))
                    {
                        // Runs whatever the language, so a subclass can reword any property
                        // through getPropertyDescription.
                        WDescriptionAttribute at = (WDescriptionAttribute)a;
                        description = getPropertyDescription(p.Name, at.Description);
                        at.Update(description);
                    }
                }

                // getHideProperties returns an empty array by default, so nothing is hidden here
                // unless a subclass lists names.
                if (hideProperties != null)
                {
                    if (ExtStrings.indexOf(p.Name, hideProperties, false) > 0)
                    {
                        bench = false;
                    }
                }
                if (bench)
                {
                    if (pos > 0)
                    {
                        // The property goes to slot pos-1 of the list built so far, and later ones
                        // move down. Example: with 3 properties kept, a position of 2 puts it
                        // second. A position more than one past the kept count makes List.Insert
                        // throw ArgumentOutOfRangeException.
                        v.Insert(pos - 1, p);
                    }
                    else
                    {
                        v.Add(p);
                    }
                }
            }
            return new PropertyDescriptorCollection(v.ToArray());
        }

        #endregion

        /// <summary>
        /// ritorna la lista decl oggetto per l'elenco generale di acquisizione parametri
        /// </summary>
        /// <returns></returns>
        public virtual string[] getConfigurationParametersForModify()
        {
            return null;
        }

        /// <summary>
        /// ritorna la lista di parametri da mostrare per le finestre di comparazione tra oggetti
        /// </summary>
        /// <returns></returns>
        public virtual string[] getConfigurationParametersForCompare()
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void init()
        {
        }

        /// <summary>
        /// chiamato quando il ==> subito dopo la creazione dell'oggerto (in addNew)
        /// </summary>
        public virtual void setDefault()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public virtual string getOpenDialogFilter(string varname)
        {
            return ("Immagini|*.jpg;*.png;*.bmp|Video|*.avi");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual bool add(csiObject obj)
        {
            return component.addNewObject(obj);
        }

        /// <summary>
        /// tipologia dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual int csiType()
        {
            return 0;
        }

        /// <summary>
        /// ritorna il nome dell'oggetto per il designer
        /// </summary>
        /// <returns></returns>
        public virtual string objectName()
        {
            return csiType().ToString();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string objectGoodName()
        {
            // Example: with prefix "csi", an objectName of "csiTubo" gives "Tubo". A name without
            // the prefix is returned whole.
            string prefix = component.getObjectPrefix();
            if (!prefix.Equals("") && objectName().StartsWith(prefix))
            {
                return objectName().Substring(prefix.Length);
            }
            return objectName();
        }

        /// <summary>
        /// lista delle proprietà da nascondere
        /// </summary>
        /// <returns></returns>
        public virtual string[] getHideProperties()
        {
            return (new List<string>().ToArray());
        }

        /// <summary>
        /// ritorna true se l'oggetto possiede delle etichette associate
        /// </summary>
        /// <returns></returns>
        public virtual bool HasEtichette()
        {
            return (false);
        }

        /// <summary>
        /// ritorna true se l'oggetto possiede dei riferimenti
        /// </summary>
        /// <returns></returns>
        public virtual bool HasRiferimenti()
        {
            return (false);
        }

        /// <summary>
        /// nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual string getName()
        {
            // Objects without a Nome property are named by their ID.
            if (existProperty("Nome"))
            {
                return getVarS("Nome");
            }
            return ID.ToString();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool canAssociateCAD()
        {
            return (false);
        }

        /// <summary>
        /// ritorna il nome della view in funzione della tipologia
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public virtual string getViewName(csiDrawMode mode)
        {
            // Example: objectName "T" and name "P1" give the file names followed by ".T.P1" and a
            // suffix. Drawmode 1 adds "_3D.dwg", and drawmode 7 adds "_7.dwg". Only modes 0 to 4
            // have fixed suffixes.
            string strName = component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectName() + "." + getName();
            if (mode.drawmode == 0)
            {
                strName += ".dwg";
            }
            else if (mode.drawmode == 1)
            {
                strName += "_3D.dwg";
            }
            else if (mode.drawmode == 2)
            {
                strName += "_prf.dwg";
            }
            else if (mode.drawmode == 3)
            {
                strName += "_sez.dwg";
            }
            else if (mode.drawmode == 4)
            {
                strName += "_schema.dwg";
            }
            else
            {
                strName += "_" + mode.drawmode.ToString() + ".dwg";
            }
            return strName;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool showWizard()
        {
            return (false);
        }

        /// <summary>
        /// nome della lista censita sul database
        /// </summary>
        /// <returns></returns>
        public virtual string objectListName()
        {
            return "(null)";
        }

        /// <summary>
        /// parent
        /// </summary>
        /// <returns></returns>
        public virtual int csiParent()
        {
            return 0;//o nessun padre
        }

        /// <summary>
        /// parent in relazione a
        /// </summary>
        /// <returns></returns>
        public virtual string[] csiParentRelation()
        {
            return null;
        }

        /// <summary>
        /// ritorna l'informazione primaria da salvare nel DBF
        /// </summary>
        /// <returns></returns>
        public virtual string getInfo()
        {
            return (objectName());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string primaryKey()
        {
            return ("");
        }

        /// <summary>
        /// ritorna il nome della proprietà del DB utilizzata come chiave
        /// </summary>
        /// <returns></returns>
        public virtual string getPropKeyName()
        {
            return "ID";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string getAssociationName()
        {
            return objectName() + "." + getName();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return objectName();
        }

        /// <summary>
        /// ritorna il numero dell'icona da mostrare nella lista ad albero
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual int getIcon(int mode)
        {
            return (0);
        }

        /// <summary>
        /// proprietà che possono essere copiate in fase di inserimento nuovo record
        /// </summary>
        /// <param name="csiObj"></param>
        /// <returns></returns>
        public virtual void copyFrom(csiObject csiObj)
        {
            if (csiObj == null)
            {
                return;
            }
            // The base copy carries only parent; subclasses add the values a new record may
            // inherit.
            setVar("parent", csiObj.parent);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string getHelpResource()
        {
            // A set helpResource is a file name relative to the component's help path. Otherwise
            // the component builds the help for this object.
            if (helpResource != null)
            {
                return component.getHelpPath() + helpResource;
            }
            return (component.createHelpObject(this, "object"));
        }

        /// <summary>
        /// se ritorna true indica che l'oggetto deve essere interpretato come unico e come archivio
        /// </summary>
        /// <returns></returns>
        public virtual bool isSingle()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool canExploreData()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool hasExtrasProps()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual csiCheck getCheck(checkMode mode)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public virtual uSdM getModeUdm(string varname)
        {
            // The SI unit system picks entry 0 of the property's SdM units; any other system picks
            // entry 1.
            if (component.units.udm.Equals("SI"))
            {
                return getSdM(varname, 0);
            }
            else
            {
                return getSdM(varname, 1);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool isCalcObj()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual uSdM getSdM(string propertyName, int mode)
        {
            // Only the first SdMAttribute is used, and mode must index its unit array. A missing
            // property, or one without that attribute, gives undefined.
            System.Reflection.PropertyInfo oInfo = this.GetType().GetProperty(propertyName);
            if (oInfo != null)
            {
                foreach (Attribute myAttribute in oInfo.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("SdMAttribute"))
                    {
                        return (((SdMAttribute)myAttribute).udm[mode]);
                    }
                }
                return (uSdM.undefined);
            }
            return (uSdM.undefined);
        }

        /// <summary>
        /// ritorna la definizione di unità di misura per la proprietà già indicizzata con l'indice della proprietà
        /// </summary>
        /// <param name="propertyIndex">indice della proprietà</param>
        /// <param name="mode">modalità SI o altro = 1</param>
        /// <returns></returns>
        public virtual uSdM getSdM(int propertyIndex, int mode)
        {
            // propertyIndex is 1-based in reflection order. An index out of range throws rather
            // than giving undefined.
            System.Reflection.PropertyInfo oInfo = this.GetType().GetProperties()[propertyIndex - 1];
            if (oInfo != null)
            {
                foreach (Attribute myAttribute in oInfo.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("SdMAttribute"))
                    {
                        return ((SdMAttribute)myAttribute).udm[mode];
                    }
                }
                return uSdM.undefined;
            }
            return uSdM.undefined;
        }

        /// <summary>
        /// ritorna il tooltip.
        /// </summary>
        /// <returns></returns>
        public virtual string getTooltip(csiDrawMode drawmode)
        {
            // Example: objectName "T" with ID 5 gives "T.5".
            return (objectName() + "." + ID.ToString());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="mode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual string getTooltipInfinityLine(csiDrawMode drawmode, string mode, double x, double y)
        {
            return "";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool isLogicPos()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getAlternateObjectProperties()
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiTipologia getTipologia()
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual bool invalidateCalc(string name)
        {
            return (false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="viewtype"></param>
        /// <returns></returns>
        public virtual string getGeometryType(string viewtype)
        {
            return ("puntuale");
        }

        /// <summary>
        /// se ritorna true significa che il titolo principale userà polyline e gli oggetti associati con #.
        /// </summary>
        /// <returns></returns>
        public virtual bool isMultiline()
        {
            return (true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="req"></param>
        public virtual void setNewGraphRequest(csiNewObjectRequest req)
        {
        }

        /// <summary>
        /// ritorna la lista di oggetti che sono associati quando si crea la forma
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual string[] getNewObjectList(int drawmode)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string getNewObjectName()
        {
            return "Crea " + objectGoodName();
        }

        /// <summary>
        /// serve per inviare i comandi di selezione al CAD.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public virtual bool newGraphObject(csiNewObjectRequest req)
        {
            return (false);
        }

        /// <summary>
        /// viene chiamata prima di creare un qualsiasi oggetto del layer
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public virtual void onBeforeGraphCreate(csiNewObjectRequest req)
        {
        }

        /// <summary>
        /// viene chiamata dopo di creare un qualsiasi oggetto del layer
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public virtual void onAfterGraphCreate(csiNewObjectRequest req)
        {
        }

        /// <summary>
        /// riposiziona elemento in un dato attributo.
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            return (true);
        }

        /// <summary>
        /// riposiziona elemento in un dato attributo.
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="Z1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        /// <param name="Z2"></param>
        /// <returns></returns>
        public virtual bool setLocation(csiDrawMode mode,
            double X1, double Y1, double Z1,
            double X2, double Y2, double Z2)
        {
            return (true);
        }

        /// <summary>
        /// setta la nuova posizione
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <param name="req"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            return (true);
        }

        /// <summary>
        /// sposta elemento
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public virtual void moveLocation(csiDrawMode mode, double dx, double dy)
        {
        }

        /// <summary>
        /// sposta elemento
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="X1"></param>
        /// <param name="Y1"></param>
        /// <param name="X2"></param>
        /// <param name="Y2"></param>
        public virtual void moveLocation(csiDrawMode mode,
            double X1, double Y1,
            double X2, double Y2)
        {
        }

        /// <summary>
        /// ruota di angolo indicato.
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="angle"></param>
        public virtual void rotate(csiDrawMode mode, double angle)
        {
        }

        /// <summary>
        /// modalità di aggancio utilizzata
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual int osnapmode(csiDrawMode mode)
        {
            return OSnapMode;
        }

        /// <summary>
        /// nome dello stile.
        /// </summary>
        /// <returns></returns>
        public virtual string getStyle()
        {
            return "";
        }

        /// <summary>
        /// coordinate
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual double getX(int drawmode = 0)
        {
            // Drawmode 4 reads XLog/YLog, 10 reads Lat/Lng, and every other mode reads plain X/Y.
            if (drawmode == 4)
            {
                return getVarD("XLog");
            }else if(drawmode == 10)
            {
                return getVarD("Lat");
            }
            return getVarD("X");
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual double getY(int drawmode = 0)
        {
            if (drawmode == 4)
            {
                return getVarD("YLog");
            }
            else if (drawmode == 10)
            {
                return getVarD("Lng");
            }
            return getVarD("Y");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="x"></param>
        public virtual void setX(int drawmode, double x)
        {
            // Only modes 0, 4 and 10 write. Any other mode, 1 included, changes nothing, although
            // getX reads X for it.
            if (drawmode == 0)
            {
                setVar("X", x);
            }else if(drawmode == 10)
            {
                setVar("Lat", x);
            }else if (drawmode == 4)
            {
                setVar("XLog", x);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="y"></param>
        public virtual void setY(int drawmode, double y)
        {
            if (drawmode == 0)
            {
                setVar("Y", y);
            }else if (drawmode == 10)
            {
                setVar("Lng", y);
            }
            else if (drawmode == 4)
            {
                setVar("YLog", y);
            }
        }

        /// <summary>
        /// ritorna la lista delle proprietà per un tema
        /// </summary>
        /// <returns></returns>
        public virtual string[] getTemaProperties() {
            return (new string[] { "(non assegnato)", "ID" });
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public static string getGraphType(int drawmode)
        {
            // Modes other than 0, 1 and 4 have no name and give an empty string.
            if(drawmode == 0)
            {
                return("pianta");
            }
            else if (drawmode == 1)
            {
                return ("3D");
            }
            else if (drawmode == 4)
            {
                return ("schema");
            }
            return "";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getLayerName(csiDrawMode mode)
        {
            return component.getPrefixLayer() + objectName();
        }

        /// <summary>
        /// disegna l'oggetto della vista attiva.
        /// </summary>
        /// <param name="mode"></param>
        public virtual void draw(csiDrawMode mode)
        {
        }

        /// <summary>
        /// ritorna la geometria 3D per lo specifico oggetto
        /// </summary>
        /// <returns></returns>
        public virtual csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        /// <returns></returns>
        public virtual csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return null;
        }

        /// <summary>
        /// se ritorna true significa che la forma è visibile anche in pianta.
        /// </summary>
        /// <returns></returns>
        public virtual bool view3D()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string getExt()
        {
            // Drops the first character of the model extension, so ".abc" gives "abc". An empty
            // extension throws.
            return component.getModelExt().Substring(1);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public csiApp getApp()
        {
            return csiTaskManager.app;
        }

        /// <summary>
        /// trova l'id dell'azione richiesta. ritorna 0 se non è stato trovato.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int findActionByName(string name)
        {
            // Lookup is by exact dictionary key. An unknown name or a null dictionary gives 0.
            Dictionary<string, csiActionCommand> cmds = getCommands();
            if (cmds != null)
            {
                csiActionCommand ac;
                if (cmds.TryGetValue(name, out ac))
                {
                    return ac.cmd;
                }
            }
            return 0;
        }

        /// <summary>
        /// ritorna il nome del comandi associati a questo oggetto.
        /// </summary>
        /// <returns></returns>
        public virtual Dictionary<string, csiActionCommand> getCommands()
        {
            return new Dictionary<string, csiActionCommand>();
        }

        /// <summary>
        /// esegue l'azione indicata.
        /// </summary>
        /// <param name="action"></param>
        public virtual bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="csiViewOptionObject"></param>
        /// <returns></returns>
        public virtual bool ExecuteAction(object csiViewOptionObject)
        {
            return (false);
        }

        /// <summary>
        /// controlla se l'azione indicata è attiva.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public virtual csiCheck CheckAction(int action)
        {
            return (csiCheck.getTrue());
        }

        /// <summary>
        /// When override: Controlla se l'azione indicata è attiva.
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public virtual csiCheck CheckAction(csiActionCommand ac)
        {
            // Defers to the numeric overload, so overriding CheckAction(int) covers both.
            return (CheckAction(ac.cmd));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public virtual csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            return ac;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual bool isEnabledCommand(string title, csiDrawMode mode)
        {
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="child"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual bool isEnabledChild(string child, csiDrawMode mode)
        {
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual int getActionByName(string name)
        {
            return 0;
        }

        /// <summary>
        /// torna la stringa del comando, per crearne uno nuovo.
        /// </summary>
        /// <returns></returns>
        public virtual string getNewCommand()
        {
            return "";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool canNew()
        {
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public virtual bool isEnabledInView(csiObject view)
        {
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string language()
        {
            return "IT-it";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual List<csiObjectEvent> getListener()
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void onExit()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void onBeforePrint()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void onDataEditShow()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void onCopyClipboard()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void onPasteClipboard()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="objEvent"></param>
        public virtual void onEvent(csiObjectEvent objEvent)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual int onRemoving()
        {
            return 0;
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void onAfterRemove()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        public virtual void onBeforeInsert(string mode)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        public virtual void onAfterInsert(string mode)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="var"></param>
        /// <param name="value"></param>
        public virtual void onChangeDrawParameter(string var, double value)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void onAlternativeNewObject()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool IsPropertyHelpExternal()
        {
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public virtual string printDocument(int index, string title, int mode)
        {
            return ("");
        }

        /// <summary>
        /// nome del template dato l'indice
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual string getDocumentTemplate(int index)
        {
            return ("");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="print"></param>
        public virtual void setPrintObjectOption(int mode, csiPrintDocument print)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="print"></param>
        public virtual void setPrintListOption(int mode, csiPrintDocument print)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getDataEditTemplate(int mode)
        {
            return (component.getDataEditTemplateFilename(this, mode));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string getDataEditOutput()
        {
            return "";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode">0=view; 1=stampa</param>
        /// <returns></returns>
        public virtual string getDataEditOutputFormat(int mode)
        {
            // Formats come from configuration, with pdf for viewing and docx for editing as
            // defaults.
            string frmt = csiConfig.getValue("Document.ViewFormat", "pdf");
            if (mode == 1)
            {
                frmt = csiConfig.getValue("Document.EditFormat", "docx");
            }
            return frmt;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        public virtual string getDataListTemplate(int mode)
        {
            return (component.getDataListTemplateFilename(this, mode));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string printObject(int mode)
        {
            // The edit template for mode 0 is used whatever mode is passed; mode only picks the
            // output format, 1 for the edit format and any other value for the view format. A
            // missing template file gives an empty result.
            string template = getDataEditTemplate(0);
            if (!File.Exists(template))
            {
                return "";
            }
            csiPrintDocument print = new csiPrintDocument(this.component, this.objectName(), this.index);
            print.setFormatExt(getDataEditOutputFormat(mode));
            // The template's folder, with a trailing backslash, is passed to open together with
            // the template.
            string path = Path.GetDirectoryName(template) + "\\";
            string output = getDataEditOutput();
            print.open(template, path);
            // Options are applied after open and before any expansion, so changes made by an
            // override are in place before blocks, tables and images are expanded.
            setPrintObjectOption(mode, print);
            print.testConditionalBlocks(2);
            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();
            print.close(true);
            try
            {
                // The result is moved to getDataEditOutput(). If the move fails, as it does with
                // the base empty output path, the generated file stays where it is and its path is
                // returned.
                File.Copy(print.getOutput(), output, true);
                File.Delete(print.getOutput());
                return output;
            }
            catch
            {
                return print.getOutput();

            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string printList(string filter, int mode)
        {
            // mode picks both the list template and the format: 1 uses the edit format, any other
            // value the view format.
            string template = getDataListTemplate(mode);
            if (!File.Exists(template))
            {
                return "";
            }
            // onBeforePrint runs only after the template is known to exist.
            onBeforePrint();
            csiPrintDocument print = new csiPrintDocument(this.component, this.objectName(), 1);
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
            {
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            print.open(template);

            // An empty filter prints every object of the type; a null filter throws.
            if (!filter.Equals(""))
            {
                print.addFilter(csiType(), filter);
            }

            print.expandTables(true);
            print.convertText();
            print.close();
            return print.getOutput();
        }

        /// <summary>
        /// esegue la trasformazione di un semplice template
        /// </summary>
        /// <param name="template"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string printTemplate(string template, int mode)
        {
            csiPrintDocument print = new csiPrintDocument(this.component, this.objectName(), index);
            // Here mode 0 gives the view format and any other mode the edit format.
            if (mode == 0)
            {
                print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            print.open(template);
            // setProcess reports progress, from 30 after opening to 100 just before closing.
            print.setProcess(30);

            //eseguo le funzioni di stampa da fare prima di tutte quelle singole (passo 2)
            print.testIFBlocks();
            //simulo le condizioni esterne
            print.testConditionalBlocks();

            print.setProcess(50);
            print.expandBlocks();
            print.setProcess(60);
            //eseguo le funzioni di stampa da fare prima di tutte quelle singole (passo 3)
            print.expandTables(true);
            print.setProcess(80);
            print.convertText();
            print.trim();
            print.setProcess(100);
            print.close();
            return print.getOutput();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiTypes getPrintOptions()
        {
            return 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual int getArchivioMode(string key)
        {
            return 0;
        }

        /// <summary>
        /// legge array di double da una variabile di istanza
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public double[] getVarDA(string varname)
        {
            string[] sa;
            string sz = getVarS(varname);
            if (sz == null)
            {
                return null;
            }
            if (sz.Equals(""))
            {
                return null;
            }
            // Entries are split on ';', empty entries are dropped, and each is parsed with the
            // invariant culture. Example: "1.5;;2;3" gives {1.5, 2, 3}. An entry that is not a
            // number throws FormatException. An unset column reads "0" through getVar and so gives
            // {0}.
            sa = sz.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (sa.Length < 1)
            {
                return null;
            }
            double[] v = new double[sa.Length];
            for (int i = 1; i <= sa.Length; i++)
            {
                v[i - 1] = Convert.ToDouble(sa[i - 1], System.Globalization.CultureInfo.InvariantCulture);
            }

            return v;
        }

        /// <summary>
        /// scrive array di double in una variabile di istanza
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="values"></param>
        public void setVarDA(string varname, double[] values)
        {
            // Needs the object's own row; without one nothing is written.
            if (row == null)
            {
                return;
            }
            string sz = "";
            // Values are joined with ';' in the invariant culture, the format getVarDA reads back.
            // Example: {1.5, 2} becomes "1.5;2". An empty array writes an empty string; a null
            // array throws.
            for (int i = 1; i <= values.Length; i++)
            {
                if (i > 1)
                {
                    sz += ";";
                }
                sz += values[i - 1].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            setVar(varname, sz);
        }

        /// <summary>
        /// scrive array di double in una variabile di istanza nella data posizione
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void setVarDA(string varname, int index, double value)
        {
            if (row == null)
            {
                return;
            }
            double[] laValues = getVarDA(varname);
            if (laValues != null)
            {
                // index is 1-based. A shorter stored array is grown to index entries, with zeros
                // in the gap. Example: stored "1;2", index 4, value 9 writes "1;2;0;9". An index
                // below 1 throws.
                if (laValues.Length < index)
                {
                    double[] lanValues = new double[index];
                    for (int i = 1; i <= laValues.Length; i++)
                    {
                        lanValues[i - 1] = laValues[i - 1];
                    }
                    laValues = lanValues;
                }
            }
            else
            {
                // With nothing stored, the array starts as index zeros.
                laValues = new double[index];
            }

            laValues[index - 1] = value;
            setVarDA(varname, laValues);
        }

        /// <summary>
        /// ritorna il valore della variabile
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public object getVar(string varname)
        {
            DataRow f = null;
            // An index above 0 means the values live in the component row for this type and index.
            // Index 0 uses the object's own row.
            if (index > 0)
            {
                f = component.getDataRow(csiType(), index);
            }
            else
            {
                f = row;
            }
            if (f != null)
            {
                try
                {
                    // A DBNull value is replaced in the row itself by "0" before reading, so later
                    // reads see "0" and numeric readers get 0. A column that does not exist throws
                    // here, and the method returns null.
                    if (f[varname].Equals(DBNull.Value))
                    {
                        f[varname] = "0";
                    }
                }
                catch
                {
                    return (null);
                }
            }
            if (f != null)
            {
                // Dates come back as short-date text in the thread's current culture, not as
                // DateTime.
                if (f[varname].GetType().FullName.Equals("System.DateTime"))
                {
                    return (System.Convert.ToDateTime(f[varname]).ToShortDateString());
                }
                return (f[varname]);
            }
            return (null);
        }

        /// <summary>
        /// ritorna il valore della variabile di istanza
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public string getVarS(string varname)
        {
            // Convert.ToString turns the null from a missing row or column into an empty string.
            return (Convert.ToString(getVar(varname)));
        }

        /// <summary>
        /// ritorna la variabile array 
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public double[] getVarDArray(string varname)
        {
            return (ExtStrings.splitToDoubles(getVarS(varname)));
        }

        /// <summary>
        /// ritorna il valore della variabile di istanza pulito
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public string getVarS0(string varname)
        {
            string s = Convert.ToString(getVar(varname));
            // getVar turns DBNull into "0", so an unset value arrives as "0" and is returned
            // empty. A real stored "0" is returned empty as well.
            if (s.Equals("0"))
            {
                s = "";
            }
            return (s);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="valueS"></param>
        /// <returns></returns>
        public double ToDouble(string valueS)
        {
            // Parsing uses component.csiCulture, placed on the current thread first.
            System.Threading.Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double n = Convert.ToDouble(valueS);
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
            return n;
        }

        /// <summary>
        /// ritorna il valore della variabile double di istanza.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public double getVarD(string varname)
        {
            // The text is parsed with component.csiCulture, which is placed on the current thread
            // first. A null from getVar converts to 0. Example: under a culture with a comma
            // separator, stored text "2,5" reads as 2.5.
            System.Threading.Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double n = Convert.ToDouble(getVar(varname));
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
            return (n);
        }

        /// <summary>
        /// ritorna il valore della variabile double di istanza convertendo le unità di misura.
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="uOut"></param>
        /// <returns></returns>
        public double getVarD(string varname, uSdM uOut)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = component.csiCulture;
            double n = Convert.ToDouble(getVar(varname));
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
            // The stored value is taken to be in the unit of entry 0 of the property's SdM
            // attribute and is converted to uOut. A property without that attribute gives
            // uSdM.undefined as the source unit.
            return (SdM.Convert(getSdM(varname, 0), uOut, n));
        }

        /// <summary>
        /// ritorna la variabile di tipo int.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public int getVarI(string varname)
        {
            string szN = getVarS(varname);
            int n = 0;
            // TryParse leaves 0 on failure, so text such as "2.5" or a date reads as 0.
            Int32.TryParse(szN, out n);

            return n;
        }

        /// <summary>
        /// ritorna la variabile di tipo boolean.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public bool getVarB(string varname)
        {
            string szB = getVarS(varname);
            // Only text that Boolean.TryParse accepts as true, "True" in any case, gives true. "1"
            // and "yes" read as false. setVar(string, bool) stores value.ToString(), which reads
            // back correctly here.
            if (szB.Equals("0") || szB.Equals(""))
            {
                return false;
            }
            bool b = false;
            Boolean.TryParse(szB, out b);
            return b;
        }

        /// <summary>
        /// ritorna la variabile di istanza di tipo DateTime.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public DateTime getVarDateTime(string varname)
        {
            DataRow f;
            if (index > 0)
            {
                f = component.getDataRow(csiType(), index);
            }
            else
            {
                f = row;
            }
            if (f != null)
            {
                // A DBNull date is replaced in the row by today's date, so reading an unset date
                // also sets it.
                if (f[varname].Equals(DBNull.Value))
                {
                    f[varname] = DateTime.Today;
                }
            }
            if (f != null)
            {
                // The cast needs a DateTime column. When no row is found, today is returned.
                return (DateTime)f[varname];
            }
            return (DateTime.Today);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVar(string varname, object value)
        {
            setVar(varname, value, false);
        }

        /// <summary>
        /// scrive la variabile di tipo stringa
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVar(string varname, string value)
        {
            setVar(varname, value, false);
        }

        /// <summary>
        /// scrive la variabile di tipo double
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVar(string varname, double value)
        {
            //controllo se sto settando i valori
            string range = "";
            // Limits come from the static csiComponent.propertiesLimits, keyed
            // "objectName.varname". A value outside the range is shown to the user and not
            // written. Objects with index 0 skip the check inside checkRange.
            if (csiComponent.propertiesLimits != null && csiComponent.propertiesLimits.TryGetValue(objectName() + "." + varname, out range))
            {
                if (!checkRange(varname, value, range))
                {
                    showRange(varname, range);
                    return;
                }
            }
            setVar(varname, value, false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="values"></param>
        public void setVar(string varname, double[] values)
        {
            // Stored as text through the string overload, so the write can reach the database.
            setVar(varname, ExtStrings.mergeFromDoubles(values));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVar(string varname, DateTime value)
        {
            setVar(varname, value, false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <param name="bNotModifyTable"></param>
        public void setVar(string varname, object value, bool bNotModifyTable)
        {
            // This overload writes only to the row. Unlike the string, double and DateTime
            // overloads, it never calls setVarDb.
            DataRow f;
            object objOld = null;
            if (index > 0)
            {
                f = component.getDataRow(csiType(), index);
            }
            else
            {
                f = row;
            }
            if (f != null)
            {
                objOld = f[varname];
                f[varname] = value;
            }
            csiFlagsAttribute fa = getFlagsAttribute(varname);
            // With a csiFlagsAttribute, bModify decides whether the table is marked modified, and
            // bNotModifyTable suppresses that. bCalculate sets component.bCalculate when the value
            // changed. Without the attribute, any change marks the table modified, whatever
            // bNotModifyTable says.
            if (fa != null)
            {
                if (!bNotModifyTable && fa.bModify)
                    component.setModified(csiType(), true);
                if (fa.bCalculate && !value.Equals(objOld))
                    component.bCalculate = true;

            }
            else
            {
                // objOld stays null only when no row was found, so nothing is marked in that case.
                if (objOld != null && !objOld.Equals(value))
                    component.setModified(csiType(), true);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <param name="bNotModifyTable"></param>
        public void setVar(string varname, string value, bool bNotModifyTable)
        {
            DataRow f;
            int ot_type = csiType();
            if (index > 0)
            {
                f = component.getDataRow(ot_type, index);
            }
            else
            {
                f = row;
            }
            if (f != null)
            {
                // The old value is kept as invariant-culture text, so every change check below is
                // a text comparison.
                string szOldVar = Convert.ToString(f[varname], System.Globalization.CultureInfo.InvariantCulture);
                try
                {
                    // A value the column refuses is dropped without an error, and the checks below
                    // still compare the new text with the old.
                    f[varname] = value;
                }
                catch {
                }

                // A change of Nome notifies the component with the row's ID and the old and new
                // text. The ID column must cast to int.
                if (varname.Equals("Nome") && !value.Equals(szOldVar))
                {
                    component.OnChangeProperty(csiType(), (int)f["ID"], varname, szOldVar, value);
                }

                csiFlagsAttribute fa = getFlagsAttribute(varname);
                if (fa != null)
                {
                    if (!bNotModifyTable && fa.bModify)
                        component.setModified(csiType(), true);
                    if (fa.bCalculate && !value.Equals(szOldVar))
                        component.bCalculate = false;

                }
                else
                {
                    if (szOldVar != value)
                        component.setModified(csiType(), true);
                }

            }

            // The database is written only when all of these hold: the component is
            // database-backed, bNotModifyTable is false, ExtList.indexOf gives 0 for this type in
            // component.ot_typesNoSQL, and ID is above 0. Objects not yet saved stay in memory
            // only.
            if (component.isDb() && !bNotModifyTable && ExtList.indexOf(ot_type, component.ot_typesNoSQL) == 0)
            {
                if (ID > 0)
                {
                    // Single quotes are doubled so the value stays one SQL string literal, and
                    // null is sent as an empty string. Example: l'asse is written as 'l''asse'.
                    component.setVarDb(f.Table.TableName, varname, "'" + (value ?? "").Replace("'", "''") + "'", "ID", ID.ToString());
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <param name="bNotModifyTable"></param>
        public void setVar(string varname, DateTime value, bool bNotModifyTable)
        {
            DataRow f;
            int ot_type = csiType();
            if (index > 0)
            {
                f = component.getDataRow(ot_type, index);
            }
            else
            {
                f = row;
            }
            if (f != null)
            {
                // Convert.ToDateTime throws if the stored value is not a date, before anything is
                // written.
                DateTime szOldVar = Convert.ToDateTime(f[varname]);
                f[varname] = value;
                csiFlagsAttribute fa = getFlagsAttribute(varname);
                if (fa != null)
                {
                    if (!bNotModifyTable && fa.bModify)
                        component.setModified(csiType(), true);
                    if (fa.bCalculate && !value.Equals(szOldVar))
                        component.bCalculate = true;

                }
                else
                {
                    if (szOldVar != value)
                        component.setModified(csiType(), true);
                    // The database write happens only on the path without a csiFlagsAttribute. The
                    // date is quoted using DateTime.ToString in the current culture.
                    if (component.isDb() && !bNotModifyTable && ExtList.indexOf(ot_type, component.ot_typesNoSQL) == 0)
                    {
                        component.setVarDb(f.Table.TableName, varname, "'"+value.ToString()+"'", "ID", this.ID.ToString());
                    }
                }

            }
        }

        /// <summary>
        /// scrive la variabile di tipo double
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <param name="bNotModifyTable"></param>
        public void setVar(string varname, double value, bool bNotModifyTable)
        {
            DataRow f;
            int ot_type = csiType();
            if (index > 0)
            {
                f = component.getDataRow(ot_type, index);
            }
            else
            {
                f = row;
            }
            if (f != null)
            {
                double szOldVar = 0;
                // The old value is parsed from the row text; text that is not a number counts as
                // 0.
                double.TryParse(f[varname].ToString(), out szOldVar);
                // value is taken in the unit the component shows for this property. When that
                // differs from the property's mode-0 SdM unit, it is converted before storing, so
                // the row keeps the mode-0 unit. Example: if the shown unit is 1000 times the
                // stored one, 2 is stored as 2000.
                uSdM oUm = this.component.getPropertyFormat(this, varname);
                uSdM oUm2 = this.getSdM(varname, 0);
                if (oUm != oUm2)
                {
                    f[varname] = SdM.Convert(oUm, oUm2, value);
                }
                else
                {
                    f[varname] = value;
                }
                csiFlagsAttribute fa = getFlagsAttribute(varname);
                if (fa != null)
                {
                    if (!bNotModifyTable && fa.bModify)
                        component.setModified(csiType(), true);
                    if (fa.bCalculate && !value.Equals(szOldVar))
                        component.bCalculate = true;

                }
                else
                {
                    if (szOldVar != value)
                        component.setModified(csiType(), true);
                    if (component.isDb() && !bNotModifyTable && ExtList.indexOf(ot_type, component.ot_typesNoSQL) == 0)
                    {
                        // The converted, stored value is sent, formatted by ToString in the
                        // current culture.
                        component.setVarDb(f.Table.TableName, varname, f[varname].ToString(), "ID", this.ID.ToString());
                    }
                }

            }
        }

        /// <summary>
        /// scrive la variabile di tipo int
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVar(string varname, int value)
        {
            // Stored as text through the string overload, so it can reach the database.
            setVar(varname, value.ToString());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVar(string varname, bool value)
        {
            // Stored as "True" or "False", the forms getVarB reads.
            setVar(varname, value.ToString());
        }

        /// <summary>
        /// ritorna il valore della variabile double di istanza.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public double setVarD(string varname, double value)
        {
            // bNotModifyTable is true here, so there is no database write and no modified mark
            // from a csiFlagsAttribute. Without the attribute, a change still marks the table
            // modified.
            setVar(varname, value, true);
            return (value);
        }

        /// <summary>
        /// ritorna il valore della variabile int di istanza.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public int setVarI(string varname, int value)
        {
            // Goes through the double overload, so the int is unit-converted and stored as a
            // double.
            setVar(varname, (double)value, true);
            return (value);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool setVarB(string varname, bool value)
        {
            // A bool selects the object overload, which puts the bool itself in the row and never
            // writes to the database.
            setVar(varname, value, true);
            return (value);
        }

        /// <summary>
        /// ritorna il valore della variabile string di istanza.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public string setVarS(string varname, string value)
        {
            setVar(varname, value, true);
            return (value);
        }

        /// <summary>
        /// scrive il valore in una variabile secondo un range
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVarRange(string varname, double value)
        {
            // Checks the RangeAttribute on the property. setVar(double) then also applies
            // propertiesLimits, so both ranges must accept the value.
            if (checkRange(varname, value))
            {
                setVar(varname, value);
            }
            else
            {
                showRange(varname);
            }
        }

        /// <summary>
        /// imposta una variabile formattandola opportunamente.
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        public void setVarSwapPath(string varname, string value)
        {
            // Matches a space followed by a bracketed path of word characters, '|', '.', '\' or
            // ':'. The bracket content becomes a leading folder, and the text before the space is
            // appended after it. Example: "a.dwg [C:\dati]" becomes "C:\dati\a.dwg". Text after
            // the bracket is dropped. Without a match the value is stored as given.
            Regex r = new Regex(@"\ {1}\[{1}[\w|\.|\\|\:]*\]{1}");
            Match m = r.Match(value);
            if (m.Success)
            {
                value = m.Value.Substring(2, m.Value.Length - 3) + "\\" + value.Substring(0, m.Index);
            }
            setVar(varname, value);
        }

        /// <summary>
        /// ritorna il valore della variabile come lista.
        /// </summary>
        /// <param name="listSelect"></param>
        /// <param name="varName"></param>
        /// <returns></returns>
        public string getVarS2(string varName, string[] list)
        {
            string s = getVarS(varName);
            for (int i = 1; i <= list.Length; i++)
            {
                if (list[i - 1] == s)
                {
                    return (s);
                }
            }
            // Falls back to the first entry when the stored value is not in the list. An empty
            // list throws.
            return (list[0]);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="var"></param>
        /// <param name="value"></param>
        public void setVar(string varName, string[] list, string value)
        {
            // Writes only when value is one of the entries; otherwise the stored value is left
            // unchanged.
            for (int i = 1; i <= list.Length; i++)
            {
                if (list[i - 1] == value)
                {
                    setVar(varName, list[i - 1]);
                }
            }
        }
        #region modello

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        public virtual void redraw(csiDrawMode mode)
        {
            if (mode != null)
            {
                // Links for this type and ID are removed before draw adds new ones, so the object
                // does not appear twice. The view is refreshed last.
                removeFromDraw(mode.view);
                draw(mode);
                mode.view.redraw();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        public virtual void redraw(object sender)
        {
            // Compared by ToString, which for a type that does not override it is the full type
            // name. Any other sender is ignored.
            if (sender.ToString().Equals("melnoMex.edsCADView"))
            {
                redraw(((IEdsCADView)sender).getCsiDrawMode());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void redraw()
        {
            foreach (IEdsView view in component.views)
            {
                // View type 1 marks CAD views; each one showing the component is redrawn.
                if (view.getTypeView() == 1)
                {
                    csiDrawMode drawmode = ((IEdsCADView)view).getCsiDrawMode();
                    removeFromDraw(drawmode.view);
                    draw(drawmode);
                    drawmode.view.redraw();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cadview"></param>
        public virtual void redraw(IEdsCADView cadview)
        {
            foreach (IEdsView view in component.views)
            {
                if (view.getTypeView() == 1)
                {
                    csiDrawMode drawmode = ((IEdsCADView)view).getCsiDrawMode();
                    // Only CAD views whose draw mode equals the given view's mode are redrawn.
                    if (drawmode.Equals(cadview.getCsiDrawMode()))
                    {
                        removeFromDraw(drawmode.view);
                        draw(drawmode);
                        drawmode.view.redraw();
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cadview"></param>
        public virtual void redraw(IEdsCADView cadview, int drawmode_new)
        {
            foreach (IEdsView view in component.views)
            {
                if (view.getTypeView() == 1)
                {
                    csiDrawMode drawmode = ((IEdsCADView)view).getCsiDrawMode();
                    if (drawmode.Equals(cadview.getCsiDrawMode()))
                    {
                        removeFromDraw(drawmode.view);
                        // The draw mode changes between removal and drawing, so the object is
                        // drawn again in drawmode_new.
                        drawmode.drawmode = drawmode_new;
                        draw(drawmode);
                        drawmode.view.redraw();
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void removeFromDraw()
        {
            foreach (IEdsView view in component.views)
            {
                if (view.getTypeView() == 1)
                {
                    csiDrawMode drawmode = ((IEdsCADView)view).getCsiDrawMode();
                    removeFromDraw(drawmode.view);
                    drawmode.view.redraw();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        public virtual void removeFromDraw(IEdsDrawView view)
        {
            view.removeLink(csiType(), ID);
        }

        /// <summary>
        /// disegna il riferimento
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="objRef"></param>
        public virtual void drawReference(csiDrawMode mode, csiReference objRef)
        {
        }

        /// <summary>
        /// ritorna il nome del blocco.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getBlockRef(int drawmode)
        {
            return ("");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="blockName"></param>
        /// <returns></returns>
        public virtual string getBlockRef(csiDrawMode drawmode, string blockName)
        {
            return ("");
        }

        /// <summary>
        /// ritorna la propietà di inserimento del blocco
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual double[] getBlockInsert(int drawmode)
        {
            return (new double[] { 1, 1, 0 });
        }

        /// <summary>
        /// ritorna il relativo rispetto all'oggetto parent
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getChildRif()
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual csiRifInfo getChildRif(csiDrawMode mode)
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        /// <summary>
        /// ritorna il relativo interno di un oggetto figlio
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getChildRif(double x, double y)
        {
            return getChildRif();
        }

        /// <summary>
        /// ritorna il riferimento dell'oggetto nel parent
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public virtual csiRifInfo getChildRif(csiObject elem)
        {
            return getChildRif();
        }

        /// <summary>
        /// ritorna il riferimento del parent in se stesso
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getRif()
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }


        /// <summary>
        /// ritorna il relativo riferimento nel figlio dato un indice
        /// </summary>
        /// <returns></returns>
        public virtual csiRifInfo getRif(double x, double y)
        {
            return getRif();
        }

        /// <summary>
        /// ritorna la relazione per l'oggetto indicato.
        /// </summary>
        /// <param name="objView"></param>
        /// <returns></returns>
        public virtual csiRifInfo getRif(csiObject objView)
        {
            csiObject objCur = this;
            csiObject objParent = null;
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);
            // A target of the same type as this object gets a zero offset.
            if (objView.csiType() == objCur.csiType())
            {
                return rif;
            }
            // When neither object has a parent there is no chain to walk, and the offset stays
            // zero.
            if (getParent() == null && objView.getParent() == null)
            {
                return rif;
            }
            // Walks up the parents, adding each parent's base point, until a parent of the
            // target's type is reached; that parent's base point is included. Example: parent
            // (10,0,0), then a parent of the target's type at (5,5,0), gives (15,5,0).
            do
            {
                // A parent value containing '.' is a type.ID link, as built by getLink, and is
                // resolved directly.
                if (objCur.parent != null && objCur.parent.Contains('.'))
                {
                    objParent = csiObjectLink.getCsiObject(component, objCur.parent);
                }
                else if (objCur.csiParentRelation() != null)
                {
                    // With a leading '$', the rest of the first entry is passed as the second
                    // argument and the second entry as the third. Otherwise the second entry and
                    // this object's value of the column named by the first entry are passed.
                    if (objCur.csiParentRelation()[0].StartsWith("$"))
                    {
                        string s = objCur.csiParentRelation()[0].Substring(1);
                        objParent = component.getObject(objCur.csiParent(), s, objCur.csiParentRelation()[1]);
                    }
                    else
                    {
                        objParent = component.getObject(objCur.csiParent(), objCur.csiParentRelation()[1], objCur.getVarS(objCur.csiParentRelation()[0]), false);
                    }
                }
                else
                {
                    // For csiType 113, the first object of the same type becomes both parent and
                    // target. The walk stops before adding any base point, so the result keeps a
                    // zero offset.
                    if (objCur.csiType() == 113)
                    {
                        objParent = component.getObject(objCur.csiType(), 1);
                        objView = objParent;
                        break;
                    }
                    else
                    {
                        objParent = component.getObject(objCur.csiParent(), 1);
                    }
                }
                // No parent was found, so the walk ends short of the target's type.
                if (objParent == null)
                {
                    break;
                }
                point3D p = objParent.getBasePoint();
                rif.x += p.x;
                rif.y += p.y;
                rif.z += p.z;
                objCur = objParent;
            } while (objParent.csiType() != objView.csiType());

            // When the chain ended without reaching the target's type, the target's own offset to
            // the last object reached is subtracted. This gives the offset as seen from the
            // target.
            if (objCur.csiType() != objView.csiType())
            {
                csiRifInfo relView = objView.getRif(objCur);
                rif.x -= relView.x;
                rif.y -= relView.y;
                rif.z -= relView.z;
                return rif;
            }
            return rif;
        }

        /// <summary>
        /// ritorna il riferimento dell'oggetto indicato
        /// </summary>
        /// <param name="objView"></param>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual csiRifInfo getRif(csiObject objView, csiDrawMode mode)
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }

        /// <summary>
        /// punto assoluto del punto iniziale dell'oggetto (base).
        /// </summary>
        /// <returns></returns>
        public virtual point3D getAbsPoint()
        {
            return new point3D(0, 0, 0);
        }

        /// <summary>
        /// punto assoluto del punto iniziale dell'oggetto (base).
        /// </summary>
        /// <returns></returns>
        public virtual point3D getBasePoint()
        {
            return new point3D(0, 0, 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="partName"></param>
        /// <returns></returns>
        public virtual point3D getBasePoint(string partName)
        {
            return getBasePoint();
        }

        /// <summary>
        /// ritorna le coordinate globali di un punto derivato di un oggetto
        /// </summary>
        /// <param name="ot_type"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public virtual point3D getGlobalCoords(csiObject csiObj, point3D pt)
        {
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="csiObj"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public virtual point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual double getZ(double x, double y, uSdM u, bool bFast = false)
        {
            return 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual string getLabelCoords(csiDrawMode mode, double x, double y)
        {
            return ("");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            return ("");
        }

        #endregion

        #region "Database"

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual DataRow getDataRow()
        {
            return (row);
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void createDataRow()
        {
            createDataRow(false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bRicreate"></param>
        public virtual void createDataRow(bool bRicreate)
        {
            // An existing row is kept unless bRicreate is true. A missing table for this type
            // leaves row as it was.
            if (row != null && !bRicreate)
            {
                return;
            }
            DataTable ds = component.getDataTable(csiType());
            if (ds == null)
            {
                return;
            }
            // NewRow only builds a row with the table's schema; it is not added to the table here.
            row = ds.NewRow();
            System.Reflection.PropertyInfo[] infos = this.getProperties();
            for (int i = 1; i <= infos.Length; i++)
            {
                //creo solo se sono disponibili
                if (i <= row.ItemArray.Length)
                {
                    // Properties without a column of the same name are skipped.
                    int n = ds.Columns.IndexOf(infos[i - 1].Name);
                    if (n != -1)
                    {
                        // Only columns still DBNull after NewRow are filled, so table column
                        // defaults are kept. Doubles and ints get 0, dates get today, and
                        // everything else gets "", or 0 when the column refuses a string.
                        if (row[n].GetType().FullName.Equals("System.DBNull"))
                        {
                            if (infos[i - 1].PropertyType == typeof(System.Double))
                            {
                                row[n] = 0;
                            }
                            else if (infos[i - 1].PropertyType == typeof(System.Int32))
                            {
                                row[n] = 0;
                            }
                            else if (infos[i - 1].PropertyType == typeof(System.DateTime))
                            {
                                row[n] = DateTime.Today;
                            }
                            else if (infos[i - 1].PropertyType == typeof(System.Int32))
                            {
                                row[n] = 0;
                            }
                            else
                            {
                                try
                                {

                                    row[n] = "";
                                }
                                catch
                                {
                                    row[n] = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ritorna le chiavi esterne dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual List<csiObjectRelationShip> getRelationShips()
        {
            return null;
        }

        /// <summary>
        /// controlla che l'informazione sia alfanumerica di max 50 caratteri
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkPrimaryKey(string propertyName, object value)
        {
            // value must be a string. It is accepted when it has 1 to 50 characters, all letters,
            // digits or + . _ # -. Example: "P-01.a" passes; "P 01" fails on the space.
            string s = (string)value;
            if (s.Equals(""))
            {
                return (false);
            }
            if (s.Length > 50)
            {
                return (false);
            }
            Regex pattern = new Regex("[^a-zA-Z0-9+._#-]");
            if(pattern.IsMatch(s))
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        public void showPrimaryKey(string propertyName)
        {
            csiActionCommand ac = new csiActionCommand(this.component, this);
            ac.ShowMessage("Valore non valido: deve essere alfanumerico di max 20 caratteri e non già utilizzato");
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="b"></param>
        public void syncronize(bool bSyncronize)
        {
            component.syncronizeTable(csiType(), bSyncronize, false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bSyncronize"></param>
        /// <param name="bForce"></param>
        public void syncronize(bool bSyncronize, bool bForce)
        {
            component.syncronizeTable(csiType(), bSyncronize, bForce);
        }
        #endregion

        #region Properties

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual System.Reflection.PropertyInfo[] getProperties()
        {
            return (this.GetType().GetProperties());
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void setProperties()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual int getNProperties()
        {
            return (GetType().GetProperties().Length);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public string[] getProperties(string filter)
        {
            List<string> v = new List<string>();
            System.Reflection.PropertyInfo[] infos = GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo info in infos)
            {
                v.Add(info.Name);
            }
            return (v.ToArray());
        }

        /// <summary>
        /// ritorna la lista di tutte le proprietà leggibili da json.
        /// </summary>
        /// <returns></returns>
        public string[] getAllProperties()
        {
            return (getProperties(""));
        }

        /// <summary>
        /// ritorna la lista di tutte le proprietà dell'oggetto in funzione di mode=0, o leggibili da json con mode=1.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string[] getProperties(int mode)
        {
            return null;
        }

        /// <summary>
        /// ritorna l'indice della proprietà
        /// </summary>
        /// <param name="Name">nome proprietà</param>
        /// <returns>-1 indicando che non esiste</returns>
        public virtual int getPropertyIndex(string Name)
        {
            // All index-based property methods rely on GetProperties returning the same order on
            // every call for this type.
            System.Reflection.PropertyInfo[] infos = GetType().GetProperties();
            for (int i = 1; i <= infos.Length; i++)
            {
                if (infos[i - 1].Name == Name)
                {
                    // Returns a 0-based index, while getPropertyName, getPropertyType and
                    // getPropertyValue take a 1-based one.
                    return i - 1;
                }
            }
            return (-1);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public bool existProperty(string Name)
        {
            return (getPropertyIndex(Name) > -1);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public virtual Type getPropertyType(string Name)
        {
            System.Reflection.PropertyInfo info = GetType().GetProperty(Name);
            if (info != null)
            {
                return (info.PropertyType);
            }
            return (null);
        }

        /// <summary>
        /// ritorna il nome della proprietà indicata con index da 1 a n
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual string getPropertyName(int i)
        {
            System.Reflection.PropertyInfo[] infos = GetType().GetProperties();
            return (infos[i - 1].Name);
        }

        /// <summary>
        /// ritorna il nome della proprietà indicata con index da 1 a n
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public virtual Type getPropertyType(int i)
        {
            System.Reflection.PropertyInfo[] infos = GetType().GetProperties();
            return (infos[i - 1].PropertyType);
        }

        /// <summary>
        /// ritorna il valore della proprietà preso con index indicato da 1 a n
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public virtual string getPropertyValue(int i)
        {
            System.Reflection.PropertyInfo[] infos = this.GetType().GetProperties();
            try
            {
                // Getter exceptions and out-of-range indexes give an empty string.
                return (Convert.ToString(infos[i - 1].GetValue(this, null)));
            }
            catch
            {
                return ("");
            }
        }

        /// <summary>
        /// ritorna il valore della proprietà preso con nome della property
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public virtual string getPropertyValue(string Name)
        {
            int n = getPropertyIndex(Name);
            if (n != -1)
            {
                return (getPropertyValue(n + 1));
            }
            // Names that are not properties fall back to the component's extended properties, with
            // an empty default.
            return (component.getExtendedProperty(this, Name, ""));
        }

        /// <summary>
        /// ritorna la variabile direttamente come oggetto
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public virtual object getPropertyObject(string Name)
        {
            int n = getPropertyIndex(Name);
            if (n != -1)
            {
                // n is already 0-based here.
                return (GetType().GetProperties()[n].GetValue(this, null));
            }
            return null;
        }

        #region attributi
        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getRangeAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("RangeAttribute"))
                    {
                        return (((RangeAttribute)myAttribute).range);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual csiFlagsAttribute getFlagsAttribute(string propertyName)
        {
            // A null result makes setVar mark the table modified on any change of this property.
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("csiFlagsAttribute"))
                    {
                        return ((csiFlagsAttribute)myAttribute);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getRangeAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("RangeAttribute"))
                    {
                        return (((RangeAttribute)myAttribute).range);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual bool getFilterColorAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("FilterColorAttribute"))
                    {
                        return (((FilterColorAttribute)myAttribute).bActive);
                    }
                }
                return (false);
            }
            return (false);
        }

        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual bool getJsonAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("JsonAttribute"))
                    {
                        return (((JsonAttribute)myAttribute).bActive);
                    }
                }
                // No JsonAttribute leaves the property out of toJson.
                return (false);
            }
            return (false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getDescriptionAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("DescriptionAttribute"))
                    {
                        return (((System.ComponentModel.DescriptionAttribute)myAttribute).Description);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getDBNoColumnAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("DBAttribute"))
                    {
                        return (((System.ComponentModel.DescriptionAttribute)myAttribute).Description);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// ritorna la funzione di conversione da una stringa di testo ad un oggetto numerico, indicata con attributo.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getConverterAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("TypeConverterAttribute"))
                    {
                        return (((System.ComponentModel.TypeConverterAttribute)myAttribute).ConverterTypeName);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual int getDecimalAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("DecimalAttribute"))
                    {
                        return (((DecimalAttribute)myAttribute).dec);
                    }
                }
                return (-1);
            }
            return (-1);
        }

        /// <summary>
        /// ritorna la description per l'oggetto in funzione dell'indice
        /// </summary>
        /// <param name="propertyIndex">da 1 a n</param>
        /// <returns></returns>
        public virtual string getDescriptionAttribute(int propertyIndex)
        {
			// Translation follows the same condition as the property editor: a component language
			// is set and differs from language().
			bool bLangOk = !component.language.Equals("") && language() != component.language;
			System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("DescriptionAttribute"))
                    {
                        string d = ((System.ComponentModel.DescriptionAttribute)myAttribute).Description;
                        if (bLangOk)
                        {
                            d = component.translateDescription(objectName() + "." + info.Name, d);
                        }
                        return (d);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getDisplayNameAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("DisplayNameAttribute"))
                    {
                        return (((System.ComponentModel.DisplayNameAttribute)myAttribute).DisplayName);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual string getDisplayNameAttribute(int propertyIndex)
        {
			bool bLangOk = !component.language.Equals("") && language() != component.language;
			System.Reflection.PropertyInfo info = GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("DisplayNameAttribute"))
                    {
                        string d = ((System.ComponentModel.DisplayNameAttribute)myAttribute).DisplayName;
                        if (bLangOk)
                        {
                            d = component.translateDisplayName(objectName() + "." + info.Name, d);
                        }
                        return (d);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual bool isReadOnlyProperty(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                return (!info.CanWrite);
            }
            return (false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual bool getBrowsableAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("BrowsableAttribute"))
                    {
                        return (((System.ComponentModel.BrowsableAttribute)myAttribute).Browsable);
                    }
                }
                // No BrowsableAttribute means the property is visible.
                return (true);
            }
            return (true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual string getCsiVarAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("csiVarAttribute"))
                    {
                        return (((csiVarAttribute)myAttribute).csivar);
                    }
                }
                return (null);
            }
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getRefTypeAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("RefKeyAttribute"))
                    {
                        return (((RefKeyAttribute)myAttribute).refType);
                    }
                }
                return (0);
            }
            return (0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual string getRefValueAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("RefKeyAttribute"))
                    {
                        return (((RefKeyAttribute)myAttribute).refValue);
                    }
                }
                return ("");
            }
            return ("");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual int getRefTypeAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("RefKeyAttribute"))
                    {
                        return (((RefKeyAttribute)myAttribute).refType);
                    }
                }
                return (0);
            }
            return (0);
        }

        /// <summary>
        /// ritorna la razionalizzazione del refresh di una proprietà
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual csiRefreshMode getRefreshAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("RefreshAttribute"))
                    {
                        return (((RefreshAttribute)myAttribute).mode);
                    }
                }
                // No RefreshAttribute gives a mode with all three flags false.
                return (new csiRefreshMode(false, false, false));
            }
            return (new csiRefreshMode(false, false, false));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual string getRefValueAttribute(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("RefKeyAttribute"))
                    {
                        return (((RefKeyAttribute)myAttribute).refValue);
                    }
                }
                return ("");
            }
            return ("");
        }

        /// <summary>
        /// serve per ordinare le proprietà delle proprietà.
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getPropPositionAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("PositionAttribute"))
                    {
                        return (((PositionAttribute)myAttribute).prop_pos);
                    }
                }
                return (-1);
            }
            return (-1);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getListPositionAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("PositionAttribute"))
                    {
                        return (((PositionAttribute)myAttribute).list_pos);
                    }
                }
                return (-1);
            }
            return (-1);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public virtual int getListModifyPositionAttribute(int propertyIndex)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperties()[propertyIndex - 1];
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("PositionAttribute"))
                    {
                        return (((PositionAttribute)myAttribute).modlist_pos);
                    }
                }
                return (-1);
            }
            return (-1);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public virtual int getDec(string propertyName)
        {
            System.Reflection.PropertyInfo info = this.GetType().GetProperty(propertyName);
            if (info != null)
            {
                foreach (Attribute myAttribute in info.GetCustomAttributes(false))
                {
                    if (myAttribute.GetType().Name.Equals("DecimalAttribute"))
                    {
                        return (((DecimalAttribute)myAttribute).dec);
                    }
                }
                // Without a DecimalAttribute two decimals are used, while getDecimalAttribute
                // gives -1 for the same case.
                return (2);
            }
            return (2);
        }

        #endregion


        #region Property

        /// <summary>
        /// 
        /// </summary>
        [Browsable(false)]
        public string defaultTipologia
        {
            get
            {
                return getVarS("defaultTipologia");
            }
            set
            {
                setVar("defaultTipologia", value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [Description("ID")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int ID
        {
            set
            {
                setVar("ID", value);
            }
            get
            {
                // With no own row, ID reads 0 even if index is above 0.
                if (row == null)
                {
                    return (0);
                }
                else
                {
                    object o = getVar("ID");
                    if (o != null)
                    {
                        Type t = o.GetType();
                        if (t != null)
                        {
                            if (t.Name == "DBNull")
                            {
                                setVar("ID", index);
                            }
                        }
                    }
                }
                // Text that is not an integer gives 0.
                int.TryParse(getVarS("ID"), out int n);
                return n;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [Browsable(false)]
        public int Pos
        {
            get
            {
                return (getVarI("Pos"));
            }
            set
            {
                setVar("Pos", value);
            }
        }

        /// <summary>
        /// indica se bisogna aggioranre contestualmente la view CAD quando si modificano proprietà. 
        /// </summary>
        [Browsable(false)]
        public bool UpdateDraw
        {
            get
            {
                return getVarB("UpdateDraw");
            }
            set
            {
                setVar("UpdateDraw", value);
            }
        }

        /// <summary>
        /// id del parent
        /// </summary>
        [Browsable(false)]
        public string parent
        {
            get
            {
                return getVarS("parent");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [Browsable(false)]
        public bool selected
        {
            get
            {
                return getVarB("selected");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [Browsable(false)]
        public string Link
        {
            get
            {
                return getVarS("Link");
            }
            set
            {
                setVar("Link", value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [Browsable(false)]
        public string iCalc
        {
            get
            {
                return getVarS("iCalc");
            }
            set
            {
                setVar("iCalc", value);
            }
        }

        #endregion

        /// <summary>
        /// ritorna la lista di coordinate disponibili
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual point3D[] loadCoords(int drawmode)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="coords"></param>
        public virtual void saveCoords(int drawmode, point3D[] coords)
        {
        }

        /// <summary>
        /// ritorna la lista delle coordinate conservate come array in un dato property
        /// </summary>
        /// <returns></returns>
        public virtual point3D[] loadCoords(string varname)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public virtual point3D[] loadCoords(string varname, double scale)
        {
            // Scale 1 returns the coordinates untouched. Otherwise x and y, but not z, are divided
            // in place. Example: scale 1000 turns x 2500 into 2.5. A scale of 0 gives infinite or
            // NaN values, not an exception.
            if (scale == 1)
            {
                return loadCoords(varname);
            }
            point3D[] vc = loadCoords(varname);
            if (vc == null)
            {
                return null;
            }

            foreach (point3D c in vc)
            {
                c.x /= scale;
                c.y /= scale;
            }
            return vc;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="coords"></param>
        public virtual void saveCoords(string varname, point3D[] coords)
        {
        }

        /// <summary>
        /// controlla se la proprietà può andare nel range indicato come attributo 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, object value)
        {
            if (index == 0)
            {
                //oggetto di appoggio: non deve fare nessun controllo (spesso usato nelle view)
                return (true);
            }
            string rangeAttribute = getRangeAttribute(propertyName);
            if (rangeAttribute == null || rangeAttribute.Equals(""))
            {
                return (true);
            }
            // value must be a boxed double; a boxed int makes the unboxing cast throw.
            return (csiRange.inRange(rangeAttribute, (double)value));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, double value)
        {
            if (index == 0)
            {
                //oggetto di appoggio: non deve fare nessun controllo (spesso usato nelle view)
                return (true);
            }
            string rangeAttribute = getRangeAttribute(propertyName);
            if (rangeAttribute == null || rangeAttribute.Equals(""))
            {
                return (true);
            }
            return (csiRange.inRange(rangeAttribute, value));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, double value, string range)
        {
            if (index == 0)
            {
                return (true);
            }
            // A null or empty range accepts any value, and index 0 objects skip the check as in
            // the other overloads.
            if (range == null || range.Equals(""))
            {
                return (true);
            }
            return (csiRange.inRange(range, value));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool checkRange(string propertyName, int value)
        {
            if (index == 0)
            {
                //oggetto di appoggio: non deve fare nessun controllo (spesso usato nelle view)
                return (true);
            }
            string rangeAttribute = getRangeAttribute(propertyName);
            if (rangeAttribute == null || rangeAttribute.Equals(""))
            {
                return (true);
            }
            return (csiRange.inRange(rangeAttribute, value));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        public void showRange(string propertyName)
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.ShowMessage("Range non valido: " + getRangeAttribute(propertyName), objectName() + "." + propertyName);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="range"></param>
        public void showRange(string propertyName, string range)
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.ShowMessage("Range non valido: " + range, objectName() + "." + propertyName);
        }

        /// <summary>
        /// controlla la stringa e se non è valorizzata inserisce un valore di default e resincronizza.
        /// </summary>
        /// <param name="varname"></param>
        /// <returns></returns>
        public string getCheckString(string varname, string defaultvalue)
        {
            string item = getVarS(varname);
            // An empty value, or "0" when a default is given, is replaced. getVar turns DBNull
            // into "0", so an unset column counts as empty. The write is bracketed by
            // syncronize(false) and syncronize(true) on this type's table.
            if (item.Equals("") || (item.Equals("0") && defaultvalue != null))
            {
                item = defaultvalue;
                this.syncronize(false);
                setVar(varname, item);
                this.syncronize(true);
            }
            return item;
        }

        /// <summary>
        /// controlla la stringa e se non è valorizzata inserisce un valore di default della lista, e resincronizza.
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="defaultListvalue"></param>
        /// <returns></returns>
        public string getCheckString(string varname, string[] defaultListvalue)
        {
            // With no list, "(non assegnato)" is returned and nothing is written.
            if (defaultListvalue != null && defaultListvalue.Length > 0)
                return (getCheckString(varname, defaultListvalue[0]));
            return ("(non assegnato)");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="defaultvalue"></param>
        /// <returns></returns>
        public double getCheckDouble(string varname, double defaultvalue)
        {
            string item = getVarS(varname);
            // A stored 0 counts as unset and is replaced by the default, so 0 cannot be kept
            // through this call. The default goes through setVar(double) and its propertiesLimits
            // check.
            if (item.Equals("") || (item.Equals("0")))
            {
                this.syncronize(false);
                setVar(varname, defaultvalue);
                this.syncronize(true);
            }
            return getVarD(varname);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="defaultvalue"></param>
        /// <returns></returns>
        public int getCheckInt(string varname, int defaultvalue)
        {
            string item = getVarS(varname);
            // As in getCheckDouble, 0 counts as unset. The default is written as text through
            // setVar(string, int).
            if (item.Equals("") || (item.Equals("0")))
            {
                this.syncronize(false);
                setVar(varname, defaultvalue);
                this.syncronize(true);
            }
            return getVarI(varname);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiCheck canRemove()
        {
            return (csiCheck.getTrue());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getFilterImportData(int mode)
        {
            // The result uses the file dialog filter format: description and patterns, joined by
            // '|'. Example with Excel allowed: "Punti
            // (Nome;X;Y;Z)|*.csv;*.dat;*.txt|Excel|*.xls*". Shapefile and Excel need both the flag
            // and component support; LandXML needs only component support.
            string frmt = "Punti (Nome;X;Y;Z)|*.csv;*.dat;*.txt";
            if (csiActionCommand.CheckFlag(this.component, this, "Importazione da GIS", false) && component.CanImportShapefile(csiType()))
            {
                frmt += "|Shapefile|*.shp";
            }
            if (csiActionCommand.CheckFlag(this.component, this, "Importazione in EXCEL", false) && component.CanImportExcel(csiType()))
            {
                frmt += "|Excel|*.xls*";
            }
            if (component.CanImportLandXML(csiType()))
            {
                frmt += "|LandXML|*.landxml";
            }
            return (frmt);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string getDefaultImportDataFolder(int mode)
        {
            return ("");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual string getFilterExportData(int mode)
        {
            // Same format as the import filter, with no LandXML entry.
            string frmt = "File di testo|*.csv;*.dat;*.txt";
            if (csiActionCommand.CheckFlag(this.component, this, "Esportazione verso GIS", false) && component.CanExportShapefile(csiType()))
            {
                frmt += "|Shapefile|*.shp";
            }
            if (csiActionCommand.CheckFlag(this.component, this, "Esportazione in EXCEL", false) && component.CanExportExcel(csiType()))
            {
                frmt += "|Excel|*.xls*";
            }
            return (frmt);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filename"></param>
        public virtual bool canLoadExternalData(int mode)
        {
            return (false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filename"></param>
        public virtual bool canSaveExternalData(int mode)
        {
            return (false);
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void postLoadExternalData(string filename)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filename"></param>
        public virtual bool loadExternalData(string filename)
        {
            csiConvert cc = null;
            // The converter is chosen by a case-sensitive substring of the extension. ".xlsx" and
            // ".xlsm" match "xls". Anything unmatched, including upper-case extensions, goes to
            // the text converter.
            if (Path.GetExtension(filename).Contains("shp"))
            {
                cc = new csiConvertShp(component);
            }
            else if (Path.GetExtension(filename).Contains("xls"))
            {
                cc = new csiConvertXls(this.component);
            }
            else if (Path.GetExtension(filename).Contains("landxml"))
            {
                cc = new csiConvertLandXML(this.component);
            }
            else
            {
                cc = new csiConvertTxt(this.component);
            }
            if (cc != null)
            {
                try
                {
                    // postLoadExternalData runs after every import that returns, even one
                    // reporting false. Any exception from the import or the hook gives false.
                    bool bImported = cc.Import(csiType(), filename);
                    postLoadExternalData(filename);
                    return (bImported);
                }
                catch
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filename"></param>
        public virtual bool saveExternalData(string filename, string filter)
        {
            csiConvert cc = null;
            // Only shp and xls extensions get their own converter. Every other extension, landxml
            // included, is written as text.
            if (Path.GetExtension(filename).Contains("shp"))
            {
                cc = new csiConvertShp(this.component);
            }
            else if (Path.GetExtension(filename).Contains("xls"))
            {
                cc = new csiConvertXls(this.component);
            }
            else
            {
                cc = new csiConvertTxt(component);
            }
            if (cc != null)
            {
                try
                {
                    return (cc.Export(csiType(), filename));
                }
                catch
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string toJson()
        {
            StringBuilder strJson = new StringBuilder();
            strJson.AppendLine("{");
            // ObjectName comes first, then each property whose JsonAttribute is active, each
            // preceded by a comma and a line break. Example: {, then "ObjectName":"T", then
            // "ID":3, then }.
            strJson.Append("\"ObjectName\":\"" + this.objectName() + "\"");
            int n = getNProperties(), nInfo = 0;
            for (int i = 1; i <= n; i++)
            {
                // Indexes are 1-based, as getJsonAttribute, getPropertyName and getPropertyValue
                // expect, and all of them follow reflection order.
                if (getJsonAttribute(i))
                {
                    string name = getPropertyName(i);
                    string value = getPropertyValue(i);
                    System.Type tipo = getPropertyType(i);

                    strJson.AppendLine(",");

                    // Double and Int* types are written unquoted from their text. point3D[] is
                    // rebuilt from the stored string and written as an array with up to two
                    // decimals. Everything else is quoted.
                    if (tipo.Name.Equals("Double"))
                    {
                        strJson.Append("\"" + name + "\":" + value);
                    }
                    else if (tipo.Name.StartsWith("Int"))
                    {
                        strJson.Append("\"" + name + "\":" + value);
                    }
                    else if (tipo.Name.Equals("String"))
                    {
                        strJson.Append("\"" + name + "\":\"" + value + "\"");
                    }
                    else if (tipo.Name.Equals("point3D[]"))
                    {
                        strJson.Append("\"" + name + "\": ");
                        strJson.Append(point3D.ToJsonArray(point3D.makeArray(this.getVarS(name)), "0.##"));
                    }
                    else
                    {
                        strJson.Append("\"" + name + "\":\"" + value + "\"");
                    }
                    nInfo += 1;
                }
            }
            // Subclasses append child objects before the closing brace; the base returns the
            // builder unchanged.
            strJson = childrenToJson(strJson);
            strJson.AppendLine("\r\n}");
            return (strJson.ToString());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual void createXMLNode(XmlDocument doc, System.Xml.XmlNode node)
        {
            // Makes sure a row exists without replacing one. Each column becomes an element named
            // by its caption and holding the value's text, and a value that fails is skipped.
            createDataRow();
            if (row != null)
            {
                for (int i = 1; i <= row.ItemArray.Length; i++)
                {
                    System.Xml.XmlNode child = doc.CreateElement(row.Table.Columns[i - 1].Caption);
                    try
                    {
                        child.InnerText = Convert.ToString(row.ItemArray[i - 1]);
                        node.AppendChild(child);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual void readXMLNode(XmlDocument doc, System.Xml.XmlNode node)
        {
            // The row is created and defaults are set first, so values in the XML override
            // defaults and missing elements keep them.
            createDataRow();
            setDefault();
            if (node != null)
            {
                System.Xml.XmlNodeList childs = node.ChildNodes;
                foreach (System.Xml.XmlNode child in childs)
                {
                    try
                    {
                        // Elements that are not properties of this type are ignored. A child that
                        // fails to parse or store is skipped without stopping the rest.
                        Type t = getPropertyType(child.Name);
                        if (t == null)
                        {
                            continue;
                        }
                        if (t.Name.Equals("Double"))
                        {
                            // Parsed in the current culture, then stored through setVarD, so unit
                            // conversion applies and a csiFlagsAttribute gives no modified mark.
                            double v = Convert.ToDouble(child.InnerText);
                            setVarD(child.Name, v);
                        }
                        else if (t.Name.Equals("DateTime"))
                        {
                            // Dates are stored with bNotModifyTable false, so they can mark the
                            // table modified.
                            setVar(child.Name, DateTime.Parse(child.InnerText), false);
                        }
                        else
                        {
                            setVarS(child.Name, child.InnerText);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual void exportHTMLDataEdit(StreamWriter sw, string format)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual void exportHTMLDataList(StreamWriter sw, string format)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="format"></param>
        public virtual void exportModel(System.Xml.XmlWriter writer, string format)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public virtual void setImportProperty(string key, string value)
        {
            try
            {
                // A key that is not a column, or a value the column refuses, is ignored.
                setVar(key, value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual StringBuilder childrenToJson(StringBuilder strJson)
        {
            return strJson;
        }

        /// <summary>
        /// chiavi in grado di fornire dei grafici
        /// </summary>
        /// <returns></returns>
        public virtual string[] getChartList()
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual csiChartData getChartData(csiChartMode mode)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// trasferisce i dati tra un oggetto e un altro
        /// </summary>
        /// <param name="csiObj"></param>
        /// <returns></returns>
        public virtual void copyChildrenFrom(csiObject csiObj)
        {
        }

        /// <summary>
        /// clona l'oggetto nella forma di un oggetto non esistente sul database
        /// </summary>
        /// <returns></returns>
        public csiObject clone()
        {
            // The object from getObject with index 0 is given a fresh detached row, then its
            // defaults, then what copyFrom takes from this object. Setting index back to 0 keeps
            // reads and writes on that row and skips range checks.
            csiObject oNew = component.getObject(csiType(), 0);
            oNew.createDataRow(true);
            oNew.setDefault();
            oNew.copyFrom(this);
            oNew.index = 0;
            return (oNew);
        }

        /// <summary>
        /// copia un gruppo di elementi contenuto nell'oggetto.
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public virtual int copyElements(csiObject dest, int ot_type)
        {
            return (0);
        }

        /// <summary>
        /// copio l'intero container da una all'altra
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public virtual bool copyContainer(csiObject dest)
        {
            return (false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="options"></param>
        public virtual void copyFormat(csiObject dest, string options)
        {
            // Objects of another type are left untouched. For the same type the copy is whatever
            // copyFrom copies.
            if (!dest.csiType().Equals(this.csiType()))
            {
                return;
            }
            dest.copyFrom(this);
        }

        /// <summary>
        /// consente di ricalcolare il database passato come opzione e di ritornarne il valore
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual double calc(object sender, string varname, double value)
        {
            return (value);
        }

        /// <summary>
        /// esegue un calcolo se richiesto un calcolo specifico: ritorna true se l'oggetto è da ricalcolare.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual bool recalc(string name)
        {
            return (false);
        }


        /// <summary>
        /// sincronizzaizone immediata delle tabelle del database.
        /// </summary>
        public virtual void forcesUpdate()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sot_type"></param>
        /// <returns></returns>
        public bool isSubClassOf(string sot_type)
        {
            // Type.GetType needs a name it can resolve, assembly-qualified for types outside this
            // assembly and mscorlib. An unresolved name gives null, and IsSubclassOf then throws.
            return (GetType().IsSubclassOf(System.Type.GetType(sot_type)));
        }

        #region ricerca e sostituzione

        /// <summary>
        /// 
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        public virtual csiObject selectObject(string var, double value)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        public virtual csiObject selectLastObject()
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual double selectValueObjectByName(string criteria, string name)
        {
            return (0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="var"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual string find(object sender, string varname, string value)
        {
            return (value);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual csiTipologia findTipologia(string searchText)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual int CompareTo(object obj)
        {
            return (-1);
        }

        /// <summary>
        /// ritorna true se l'oggetto è dello stesso tipo.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool isEqual(csiObject obj)
        {
            // Two objects of the same type that both have ID 0 count as equal.
            return (csiType() == obj.csiType() && ID == obj.ID);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual object getWizardData()
        {
            return null;
        }

        /// <summary>
        /// restituisce l'elenco dei parametri selezionati in fase di setData.
        /// </summary>
        /// <param name="data"></param>
        public virtual void setWizardData(object data)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getNext()
        {
            // index is the 1-based position in the component's list for this type. A detached
            // object with index 0 gets the first object as next.
            if (index < this.component.getDataCount(csiType()))
            {
                return component.getObject(csiType(), index + 1);
            }
            else
            {
                return (null);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getPrevious()
        {
            // Position 1 and detached objects with index 0 have no previous object.
            if (index > 1)
            {
                return component.getObject(csiType(), index - 1);
            }
            else
            {
                return (null);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getFirst()
        {
            if (component.getDataCount(csiType()) > 0)
            {
                return component.getObject(csiType(), 1);
            }
            else
            {
                return (null);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getLast()
        {
            int n = component.getDataCount(csiType());
            if (n > 0)
            {
                return component.getObject(csiType(), n);
            }
            else
            {
                return (null);
            }
        }

        /// <summary>
        /// ritorna l'array di istanze specializzate.
        /// </summary>
        /// <param name="parentObj"></param>
        /// <param name="className"></param>
        /// <param name="bArchivio"></param>
        /// <returns></returns>
        public virtual System.Object[] getObjects(System.Object parentObj, string className, bool bArchivio)
        {
            // The component comes from parentObj, not from this object, and parentObj must be a
            // csiObject.
            csiComponent component = ((csiObject)parentObj).component;
            if (bArchivio)
            {
                if (component.cmpTipologie != null)
                {
                    if (className != null && !className.Equals(""))
                    {
                        // className is matched as a prefix of Categoria, with single quotes
                        // doubled. Example: "Tub" gives "Categoria Like 'Tub%'".
                        return component.cmpTipologie.getObjectsFS(csiType(), "Categoria Like '" + className.Replace("'", "''") + "%'", "");
                    }
                    else
                    {
                        return component.cmpTipologie.getObjects(csiType());
                    }
                }
                // Without a tipologie component the archive gives null, not an empty array.
                return (null);
            }
            if (className != null && !className.Equals(""))
            {
                return component.getObjectsFS(csiType(), "Categoria Like '" + className.Replace("'", "''") + "%'", "");
            }
            return component.getObjects(csiType());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parentObj"></param>
        /// <param name="bArchivio"></param>
        /// <returns></returns>
        public virtual System.Object[] getClassObjects(System.Object parentObj, bool bArchivio)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string getDefaultTipologia()
        {
            return "";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="tipo"></param>
        /// <returns></returns>
        public virtual Object getDefaultClass(string tipo)
        {
            // Unset values read as "0", so both "" and "0" mean no tipologia of its own, and the
            // type's default category is used.
            if (!defaultTipologia.Equals("") && !defaultTipologia.Equals("0"))
            {
                return (defaultTipologia);
            }
            return (component.getTypeObject(csiType()).defaultCategoriaTipologia);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="tipo"></param>
        /// <returns></returns>
        public virtual Object getCurrentClass(string tipo)
        {
            // Only the "Tipologia" key is handled.
            if (!tipo.Equals("Tipologia"))
            {
                return (null);
            }
            csiTipologia tp = null;
            try
            {
                tp = ((csiProduct)this).getTipologia();
            }
            catch
            {
                //se non è un prodotto significa che non è un archivio, ma è un unica istanza (ad. es. Impianto nome, PreferenzeCalcolo calc 
                tp = component.getDefaultTipologia(csiType());
            }
            // Returns the category text, or null when no tipologia is found.
            if (tp != null)
            {
                return (tp.Categoria);
            }
            return (tp);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool isArchivio()
        {
            return (component.isArchivio("tipologie"));
        }

        /// <summary>
        /// l'oggetto possiede delle varianti di esso stesso
        /// </summary>
        /// <returns></returns>
        public virtual string instanceName()
        {
            return (this.ID.ToString());
        }

        #region esportazione HTML

        #endregion


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int getID()
        {
            return (this.ID);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int getObjID()
        {
            return getVarI("ID");
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void initStatic()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool isDisabilitato()
        {
            return (false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public csiSwapData getSwap()
        {
            return (this.swap);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiObject getParent()
        {
            // A parent value containing '.' is taken as a type.ID link; see getLink.
            if (parent != null && parent.Contains('.'))
            {
                return (csiObject)csiObjectLink.getCsiObject(component, parent);
            }
            // A csiParent() of 0 means the type has no parent.
            if (csiParent().Equals(0))
            {
                return (null);
            }
            else
            {
                // Without a relation the parent cannot be located, so null is returned.
                if (csiParentRelation() != null)
                {
                    if (csiParentRelation()[0].StartsWith("$"))
                    {
                        //polimorfismo della relazione
                        string s = csiParentRelation()[0].Substring(1);
                        return (component.getObject(csiParent(), s, csiParentRelation()[1]));

                    }
                    // Passes the second relation entry and this object's value of the column named
                    // by the first entry.
                    return (component.getObject(csiParent(), csiParentRelation()[1], this.getVarS(csiParentRelation()[0])));
                }
                else
                {
                    return (null);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual double[] getBounds(csiDrawMode mode)
        {
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string getLink()
        {
            // Example: type 12 with ID 7 gives "12.7". getParent and getRif recognise this form by
            // its '.'.
            return (csiType().ToString() + "." + ID.ToString());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string getLink(char ch)
        {
            return (csiType().ToString() + ch.ToString() + ID.ToString());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual string getLinkName()
        {
            return (getAssociationName());
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void initResult()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool isAlternativeNew()
        {
            return (false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propname"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public virtual string getPropertyDescription(string propname, string description)
        {
            return (description);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual string[] getList(string keylist)
        {
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void refresh()
        {
            foreach (IEdsView view in component.views)
            {
                // Only list views of type 2 showing this object type are refreshed.
                if (view.getTypeView() == 2)
                {
                    if (view.getObjType() == csiType())
                    {
                        view.RefreshView();
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void setCurrent()
        {
            // Stores this object's index as current for its type; a detached object stores 0.
            component.setCurrentObject(csiType(), index);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int getCurrent()
        {
            return (component.getCurrentObject(csiType()));
        }

        /// <summary>
        /// torna la stringa di inizio di questo oggetto.
        /// </summary>
        /// <returns></returns>
        public virtual string getInsertString()
        {
            return ("");
        }

        /// <summary>
        /// inizializza l'oggetto.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public virtual bool setData(string[] parameters)
        {
            return (false);
        }

        /// <summary>
        /// controlla la stringa dato
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public string getComboList(string varname, string[] list)
        {
            string item = this.getVarS(varname);
            int i = 1;
            while (i <= list.Length)
            {
                if (list[i - 1] == item)
                {
                    return item;
                }
                i += 1;
            }
            return list[0];
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="list"></param>
        /// <param name="value"></param>
        public void setComboList(string varname, string[] list, string value)
        {
            int i = 1;
            while (i <= list.Length)
            {
                if (list[i - 1] == value)
                {
                    setVar(varname, list[i - 1]);
                }
                i += 1;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public virtual object getViewOptionObject(IEdsView view)
        {
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool showTipologia()
        {
            return (true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool modifyModelOnInsert()
        {
            return (true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual bool modifyModelOnRemove()
        {
            return (true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual csiParameter.ParametersList getParameters()
        {
            return (null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual List<string> getViewMode(int drawmode)
        {
            return (null);
        }

        /// <summary>
        /// ritorna l'oggetto di in una lista in funzione della proprietà indicata.
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual object getObjectByName(string varname, string name)
        {
            return (name);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public virtual bool isInsertChildren(int drawmode)
        {
            return (drawmode == 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual bool isInContainer(csiObject obj)
        {
            return false;
        }
    }
}
