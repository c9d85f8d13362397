/*
 * Base class for domain objects whose data lives in a DataRow: when index is 0 the object reads
 * and writes its own row field, otherwise it fetches the row from the owning component by type
 * number and 1-based index. The typed getVar/setVar helpers convert values on the way in and out.
 * The setVar overloads also consult per-property attributes found by reflection to flag the
 * component's table as modified, raise the component's recalculation flag and, for database-backed
 * components, push string, date and number changes with setVarDb. The ICustomTypeDescriptor
 * members filter, translate and reorder the reflected properties for a property grid. Most
 * remaining members are virtual hooks with neutral defaults (drawing, printing, import and export,
 * actions, wizard navigation) for subclasses to override.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using zenlelix.server.common.interfaces.cad;
using System.Data;
using zenlelix.server.common.parameter;
using zenlelix.server.common.interfaces;
using zenlelix.client.services;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Drawing.Imaging;
using zenlelix.server.common.helpers;
using System.Reflection;
using zenlelix.server.common.enumeration;
using System.Xml;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// classe degli oggetti ZENLELIX
    /// </summary>
    public class zenlelixObject : IZenlelixObject, IObjectEditor, ICustomTypeDescriptor, IDisposable, IConfigurableElement
    {
        /// <summary>
        /// Owning component; almost every member goes through it for rows, tables, culture, views,
        /// translations and settings, so it has to be set before the object is used.
        /// </summary>
        [NonSerialized]
        public zenlelixComponent component;
        // supporto wizard
        [NonSerialized]
        public DataRow row; // riga del DataSet
        /// <summary>
        /// 1-based position of the object in the component's table for its type; 0 marks a detached
        /// object that reads and writes row instead of a component row.
        /// </summary>
        public int index = 0; // indice
        public int current = 0; // indice corrente
        public static string filter = ""; // filtro stringa
        /// <summary>
        /// When set, getHelpResource appends it to the component's help path; when null, the
        /// component builds the help reference itself.
        /// </summary>
        protected string helpResource;

        /// <summary>
        /// Shared by every instance: when true, GetProperties drops properties whose descriptor
        /// reports IsReadOnly.
        /// </summary>
        public static bool bHideReadOnly = false;
        /// <summary>
        /// Shared by every instance: when true, GetProperties drops every property whose category
        /// is exactly "I) Impostazioni".
        /// </summary>
        public static bool bHideSettingsCategory = false;
        /// <summary>
        /// Shared by every instance: when true, GetProperties drops properties carrying a
        /// WriteModeAttribute whose tipo is automatico.
        /// </summary>
        public static bool bHideAutomaticWriteMode = false;
        /// <summary>
        /// Static, so assigning it changes the default osnapmode result for every object type that
        /// does not override osnapmode.
        /// </summary>
        public static int OSnapMode = 55; // 32+16+4+2+1: snap Intersezione, fine valore, risorsa, punto oggetto esterno, punto principale

        /// <summary>
        /// Returned as is by getSwap; it is created with the object and is not serialized.
        /// </summary>
        [NonSerialized]
        public zenlelixSwapData swap = new zenlelixSwapData(); // file swap per consentire il cascading
        public bool bNotExtendedCopy = false;

        /// <summary>
        /// Passed to getCheck to say which operation is being validated; the base getCheck ignores
        /// it and returns null.
        /// </summary>
        public enum checkMode
        {
            update,
            insert,
            delete,
            verify,
            chart,              // verifica anche l'insieme nel grafico
            input               // verifica in inserimento a partire da un numero
        };



        /// <summary>
        /// richiesta per la creazione di un nuovo oggetto
        /// </summary>
		public class zenlelixNewObjectRequest
        {
            /// <summary>
            /// Carries the context of a graphic insertion through newGraphObject,
            /// setNewGraphRequest, setLocation and the onBefore/onAfterGraphCreate hooks;
            /// setLocation receives it by ref so an override can replace it.
            /// </summary>
            public IEdsView view = null;
            public zenlelixObject objParent = null;
            public bool bQuery = false;
            public string query = "";
            /// <summary>
            /// Created empty, so vars is never null on a newly built request, whichever constructor
            /// is used.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, string> vars = new System.Collections.Generic.Dictionary<string, string>();
            public zenlelixActionCommand ac = null;
            public zenlelixNewObjectRequest() { }
            /// <summary>
            /// Leaves bQuery false, query empty and ac null.
            /// </summary>
            public zenlelixNewObjectRequest(IEdsView view, zenlelixObject objParent)
            {
                this.view = view;
                this.objParent = objParent;
            }
            /// <summary>
            /// Leaves ac null and vars empty.
            /// </summary>
            public zenlelixNewObjectRequest(IEdsView view, zenlelixObject objParent, bool bQuery, string query)
            {
                this.view = view;
                this.objParent = objParent;
                this.bQuery = bQuery;
                this.query = query;
            }
		}

        /// <summary>
        /// costruttore
        /// </summary>
        public zenlelixObject(zenlelixComponent component)
        {
            // With index 0 every read and write goes to the row field until createDataRow or an
            // assignment provides one.
            this.component = component;
            index = 0;
        }


		/// <summary>
		/// costruttore
		/// </summary>
		public zenlelixObject(zenlelixComponent component, int index)
		{
			// A positive index makes getVar and setVar fetch component.getDataRow(zenlelixType(),
			// index) on every call instead of using row.
			this.component = component;
			this.index = index;
		}


		/// <summary>
		/// Releases nothing: component, row and swap are left as they are.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Always empty and unrelated to objectName(), which names the object type.
		/// </summary>
		public string getObjectName()
		{
			return "";
		}

		/// <summary>
		/// Ignores the name; nothing is stored.
		/// </summary>
		public void setObjectName(string name)
		{
		}

		// questo oggetto custom
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			// Returning this makes the property grid read and write values on this object for
			// every descriptor returned by GetProperties.
			return this;
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
            // Routes the parameterless request through the filtering overload with null
            // attributes, so the same hiding, translation and ordering rules apply.
            return ((ICustomTypeDescriptor)this).GetProperties(null);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			// The true argument makes TypeDescriptor skip this object's own ICustomTypeDescriptor,
			// which would otherwise call back into these methods and recurse; the other
			// pass-through members below rely on the same flag.
			return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return System.ComponentModel.TypeDescriptor.GetEvents(this, attributes, true);
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return System.ComponentModel.TypeDescriptor.GetDefaultProperty(this, true);
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return System.ComponentModel.TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

        /// <summary>
        /// Builds the property list shown in a grid: reflected properties are dropped by the static
        /// hide flags, the Tipologia rule, WriteMode and Extended attributes and getHideProperties,
        /// descriptions are translated or supplied by getPropertyDescription, and PositionAttribute
        /// values decide where each surviving property is inserted.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
            System.String desc=string.Empty;
            // Reflected descriptors, already filtered by the requested attributes, with this
            // object's custom descriptor bypassed.
            PropertyDescriptorCollection pdc = System.ComponentModel.TypeDescriptor.GetProperties(this, attributes, true);
            bool bShowOnlyVisible=(Enumerable.Contains(attributes, new BrowsableAttribute(true)))?true:false;
            List<PropertyDescriptor> pdList = new List<PropertyDescriptor>();
            // Virtual list of property names to hide; the base returns an empty array, and a null
            // result disables this test.
            string[] hideProps = getHideProperties();
            foreach (PropertyDescriptor oldProps in pdc)
            {
                // -1 means no PositionAttribute was found, so the property is appended in
                // reflection order.
                int pos=-1;
                bool bOk = true;
                if (bHideReadOnly && oldProps.IsReadOnly) bOk = false;
                if (bHideSettingsCategory && oldProps.Category.Equals("I) Impostazioni")) bOk = false;
                // The Tipologia property is hidden whenever the virtual showTipologia returns
                // false.
                if (oldProps.Name.Equals("Tipologia") && !showTipologia()) bOk = false;
                // Translation is active only for properties still kept, when the component has a
                // language set and it differs from this object's language(), which is "IT-it" by
                // default.
                bool bLang = bOk && (!component.language.Equals("") && language() != component.language);

                // A WriteModeAttribute (while bHideAutomaticWriteMode is on) or an
                // ExtendedAttribute stops the scan with break, so attributes that come after them
                // are not read for that property; the other branches continue.
                foreach (Attribute oldAtt in oldProps.Attributes)
                {
                    if (bHideAutomaticWriteMode && oldAtt.GetType().Name.Equals("WriteModeAttribute"))
                    {
                        // Only the automatico write mode hides the property; any
                        // WriteModeAttribute still ends the attribute scan.
                        if (((WriteModeAttribute)oldAtt).tipo == writeMode.automatico)
                            bOk = false;
                        break;
                    }
                    else if (oldAtt.GetType().Name.Equals("ExtendedAttribute"))
                    {
                        // Extended properties start hidden and become visible only when the
                        // component's DataEditInfo record for this object type exists and has
                        // ProprietàEstese set; with no record they stay hidden.
                        if (((ExtendedAttribute)oldAtt).bEsteso)
                        {
                            bOk = false;
                            zenlelixDataEditInfo dei = (zenlelixDataEditInfo)component.getObject((int)fieldsAreas.archivioDataEditInfo, "objType", this.zenlelixType().ToString());
                            if (!object.Equals(dei, null)) bOk = dei.ProprietàEstese;
                        }
                        break;
                    }
                    else if (oldAtt.GetType().Name.Equals("PositionAttribute"))
                    {
                        // The stored position is 1-based and is applied only if the property
                        // survives every hiding rule.
                        pos = ((PositionAttribute)oldAtt).prop_pos;
                        continue;
                    }
                    else if (bLang && oldAtt.GetType().Name.Equals("DisplayNameAttribute"))
                    {
                        string strTemp = component.translateDescription(objectName() + "." + oldProps.Name, oldProps.DisplayName);
                        continue;
                    }
                    else if (bLang && oldAtt.GetType().Name.Equals("UDescriptionAttribute"))
                    {
                        // The description is looked up under the key objectName() + "." + property
                        // name, with the current description as the fallback text.
                        desc = component.translateDescription(objectName() + "." + oldProps.Name, oldProps.Description);
                        UDescriptionAttribute attr = (UDescriptionAttribute)oldAtt;
                        // Update changes the attribute instance returned by the descriptor, so the
                        // translated text is written into that existing attribute object.
                        attr.Update(desc);
                        continue;
                    }
                    else if (oldAtt.GetType().Name.Equals("WDescriptionAttribute"))
                    {
                        // Runs regardless of language: the virtual getPropertyDescription, which
                        // by default returns the text it is given, supplies the description.
                        WDescriptionAttribute attr = (WDescriptionAttribute)oldAtt;
                        desc = getPropertyDescription(oldProps.Name, attr.Description);
                        attr.Update(desc);
                        continue;
                    }
                }

                // The property is hidden when ExtStrings.indexOf reports a position greater than
                // zero for its name in hideProps.
                if (hideProps != null && ExtStrings.indexOf(oldProps.Name, hideProps, false) > 0)
                {
                    bOk = false;
                }
                if (bOk)
                {
                    // Insert uses the 1-based position against the properties collected so far, so
                    // pos - 1 must not exceed the current count or List.Insert throws; for
                    // example, with two properties already collected, pos 1 puts this one first
                    // and pos 3 puts it last.
                    if (pos > 0)
                    {
                        // Later insertions shift earlier ones, so the final order depends on both
                        // the positions and reflection order.
                        pdList.Insert(pos - 1, oldProps);
                    }
                    else
                    {
                        pdList.Add(oldProps);
                    }
                }
            }
            PropertyDescriptorCollection newProps=new PropertyDescriptorCollection(pdList.ToArray());
            return newProps;
		}

        /// <summary>
        /// restituisce i nomi delle proprietà per la configurazione
        /// </summary>
        public virtual string[] getConfigurationParametersForModify()
        {
            // Null means the object declares no configuration parameters for modification.
            return null;
        }
        /// <summary>
        /// restituisce i nomi delle proprietà per la configurazione
        /// </summary>
        public virtual string[] getConfigurationParametersForCompare()
        {
            // Null means the object declares no configuration parameters for comparison.
            return null;
        }

        /// <summary>
        /// inizializzazione prima dell'apertura
        /// </summary>
        /// <returns></returns>
        public virtual void init() { }

        /// <summary>
        /// imposta il valore di default
        /// </summary>
        public virtual void setDefault() { }
        public virtual string getOpenDialogFilter(string varname)
        {
            // Default file-dialog filter offering images and AVI video; varname is ignored here.
            return "Immagini|*.jpg;*.png;*.bmp|Video|*.avi";
        }
        /// <summary>
        /// aggiunge l'oggetto
        /// </summary>
        /// <returns>vero se l'oggetto viene correttamente creato</returns>
        public virtual bool add(zenlelixObject obj)
        {
            // Insertion is delegated to the component; the result is whatever addNewObject
            // reports.
            return component.addNewObject(obj);
        }

        #region Gestione Oggetto

        /// <summary>
        /// Type number used as the key for tables, rows, links and drawing layers; the base returns
        /// 0 and each concrete type is expected to override it.
        /// </summary>
        public virtual int zenlelixType()
        {
            return 0;
        }

        /// <summary>
        /// nome dell'oggetto
        /// </summary>
        public virtual string objectName()
        {
            // Defaults to the type number as text, which then feeds layer names, tooltips, help
            // keys and translation keys.
            return this.zenlelixType().ToString();
        }

        public virtual string objectGoodName()
        {
            // Strips the component's object prefix when objectName starts with it; for example,
            // prefix "ot" and name "otPozzo" give "Pozzo", while an empty prefix returns the name
            // unchanged.
            string prefix = component.getObjectPrefix();
            if (!prefix.Equals("") && objectName().StartsWith(prefix))
                return objectName().Substring(prefix.Length);
            else
                return objectName();
        }

        /// <summary>
        /// proprietà da non visualizzare
        /// </summary>
        public virtual string[] getHideProperties()
        {
            // An empty array, so GetProperties hides nothing by default.
            return (new List<string>()).ToArray();
        }

        /// <summary>
        /// restituisce vero se l'oggetto gestisce le etichette
        /// </summary>
        public virtual bool HasEtichette()
        {
            return false;
        }
        /// <summary>
        /// restituisce vero se l'oggetto gestisce i riferimenti
        /// </summary>
        public virtual bool HasRiferimenti()
        {
            return false;
        }
        public virtual string getName()
        {
            // existProperty looks only at reflected properties, so a table column named Nome
            // without a matching C# property falls back to the ID text.
            if (existProperty("Nome"))
                return getVarS("Nome");
            else
                return ID.ToString();
        }

        /// <summary>
        /// vero se l'oggetto può essere associatoai dati CAD di riferimento
        /// </summary>
        public virtual bool canAssociateCAD()
        {
            return false;
        }

        //
        // restituisce il nome del file del disegno CAD
        //
        public virtual string getViewName(zenlelixDrawMode mode)
        {
            // The file name joins two active-file parts from the component, the object name and
            // getName(), then adds a suffix chosen by draw mode; for a mode not listed below, for
            // example 7, the suffix is "_7.dwg".
            string viewname = component.getActiveFileName(3) + component.getActiveFileName(2)+"."+objectName()+"." + getName();
            if (mode.drawmode == (int)zenlelixDrawModeType.pianta)
                viewname += ".dwg";
            else if (mode.drawmode == (int)zenlelixDrawModeType.assonometria)
                viewname += "_3D.dwg";
            else if (mode.drawmode == (int)zenlelixDrawModeType.profilo)
                viewname += "_prf.dwg";
            else if (mode.drawmode == (int)zenlelixDrawModeType.sezioneLibera)
                viewname += "_sez.dwg";
            else if (mode.drawmode == (int)zenlelixDrawModeType.schema)
                viewname += "_schema.dwg";
            else
                viewname += "_" + mode.drawmode.ToString() + ".dwg";
            return viewname;
        }
        public virtual bool showWizard()
        {
            return false;
        }
        // nome della lista di oggetti
        public virtual string objectListName()
        {
            // Placeholder list name for types that do not override it.
            return "(null)";
        }
        public virtual int zenlelixParent()
        {
            // 0 means no parent type; getParent and getRif use this together with
            // zenlelixParentRelation to locate the container.
            return 0;
        }
        public virtual string[] zenlelixParentRelation()
        {
            // When not null, element 0 is either "$" followed by a fixed ID or the name of this
            // object's column holding the key, and element 1 is the parent column compared against
            // it.
            return null;
        }
        public virtual string getInfo()
        {
            // By default the info text is just the object name.
            return objectName();
        }

        /// <summary>
        /// restituisce il nome della chiave primaria
        /// </summary>
        public virtual string primaryKey()
        {
            // Empty means the type declares no primary key name.
            return "";
        }
        /// <summary>
        /// restitruisce il nome della chiave interna
        /// </summary>
        /// 
        public virtual string getPropKeyName()
        {
            // Name of the internal key property, matching the ID property declared below.
            return "ID";
        }
        /// <summary>
        /// restituisce il nome nell'associazione
        /// </summary>
        public virtual string getAssociationName()
        {
            // Joins objectName and getName with a dot, for example "Pozzo.P1"; getLinkName returns
            // the same text.
            return objectName() + "." + getName();
        }

        public override string ToString()
        {
            // Lists and combo boxes that call ToString show the type name rather than the instance
            // name.
            return this.objectName();
        }

        // restituisce l'indice dell'icona
        public virtual int getIcon(int mode)
        {
            return 0;
        }

        public virtual void copyFrom(zenlelixObject zenlelixObj)
        {
            // A null source is a no-op; the base copies only the parent link, and overrides extend
            // it for their own columns.
            if (object.Equals(zenlelixObj, null)) return;
            this.setVar("parent", zenlelixObj.parent);
        }

        public virtual string getHelpResource()
        {
            // An explicit help resource is resolved against the component's help path; otherwise
            // the component builds the reference for this object.
            if (!object.Equals(helpResource, null))
                return component.getHelpPath() + helpResource;
            else
                return component.createHelpObject(this, "object");
        }
        #endregion

        #region Gestione dioalogo a lista
        // vero se è un singleton
        virtual public bool isSingle()
        {
            // False means several instances of the type may exist in the list dialog.
            return false;
        }
        #endregion

        public virtual bool canExploreData()
        {
            return false;
        }

        /// <summary>
        /// vero se ci sono proprietà utilizzate solo negli extra
        /// </summary>
        public virtual bool hasExtrasProps()
        {
            return false;
        }

        /// <summary>
        /// restituisce lo stato da verificare
        /// </summary>
        public virtual zenlelixCheck getCheck(checkMode mode)
        {
            // Null means no check state is provided for any mode.
            return null;
        }

        /// <summary>
        /// vero se l'oggetto ricalcola le quantità
        /// </summary>
        /// <returns></returns>
        public virtual bool isCalcObj()
        {
            return false;
        }

        #region Disegno

        public virtual string getTooltip(zenlelixDrawMode drawmode)
        {
            // Default tooltip is objectName and ID separated by a dot, for example "Pozzo.12"; the
            // draw mode is ignored.
            return objectName() + "." + ID.ToString();
        }
        public virtual string getTooltipInfinityLine(zenlelixDrawMode drawmode, string mode, double x, double y)
        {
            return "";
        }


        /// <summary>
        /// Restituisce il riferimento logico dell'oggetto
        /// </summary>
        public virtual bool isLogicPos()
        {
            return false;
        }

        public virtual zenlelixObject getAlternateObjectProperties()
        {
            return null;
        }

        public virtual zenlelixTipologia getTipologia()
        {
            return null;
        }

        public virtual bool invalidateCalc(string name)
        {
            return false;
        }

        public virtual string getGeometryType(string viewtype)
        {
            // Default geometry kind for every view type is the text "puntuale".
            return "puntuale";
        }

        public virtual bool isMultiline()
        {
            // The base reports true, so callers treat objects as multiline unless a subclass says
            // otherwise.
            return true;
        }

        /// <summary>
        /// imposta una richiesta di grafica associata alla creazione dell'oggetto corrente
        /// </summary>
        public virtual void setNewGraphRequest(zenlelixNewObjectRequest req)
        {
        }

        /// <summary>
        /// restituisce il tipo di grafica degli oggetti associati
        /// </summary>
        public virtual string[] getNewObjectList(int drawmode)
        {
            return null;
        }

        /// <summary>
        /// nome completo del comando di inserimento
        /// </summary>
        /// <returns></returns>
        public virtual string getNewObjectName()
        {
            // Menu text for the insert command, built from the prefix-free name, for example "Crea
            // Pozzo".
            return "Crea " + objectGoodName();
        }

        /// <summary>
        /// crea l'oggetto grafico
        /// </summary>
        /// <returns>vero se l'oggetto grafico è associabile per inserimento in edsView</returns>
        public virtual bool newGraphObject(zenlelixNewObjectRequest req)
        {
            // False means the object cannot be inserted graphically unless a subclass overrides
            // this.
            return false;
        }

        /// <summary>
        /// operazioni prima di chiudere l'oggetto grafico
        /// </summary>
        public virtual void onBeforeGraphCreate(zenlelixNewObjectRequest req)
        {
        }
        /// <summary>
        /// operazioni dopo aver creato l'oggetto grafico
        /// </summary>
        public virtual void onAfterGraphCreate(zenlelixNewObjectRequest req)
        {
        }

        /// <summary>
        /// spostamento per inserimento
        /// </summary>
        public virtual bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixNewObjectRequest req, int index)
        {
            // Accepts any position without changing the object or the request.
            return true;
        }
        public virtual bool setLocation(zenlelixDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            return true;
        }

        /// <summary>
        /// spostamento multilinea per inserimento
        /// </summary>
        public virtual bool setLocation(zenlelixDrawMode mode, double[] X, double [] Y, double [] Z, ref zenlelixNewObjectRequest req, int index)
        {
            return true;
        }

        /// <summary>
        /// spostamento dell'oggetto
        /// </summary>
        public virtual void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
        }

        /// <summary>
        /// spostamento del blocco con dimensioni
        /// </summary>
        public virtual void moveLocation(zenlelixDrawMode mode, double X1, double Y1, double X2, double Y2)
        {
        }

        /// <summary>
        /// ruotazione dell'oggetto
        /// </summary>
        public virtual void rotate(zenlelixDrawMode mode, double angle)
        {
        }

        /// <summary>
        /// restituisce la maschera osnap dell'oggetto
        /// </summary>
        public virtual int osnapmode(zenlelixDrawMode mode)
        {
            // Returns the shared static mask, so all objects of types that do not override this
            // get the same snap settings.
            return OSnapMode;
        }

        /// <summary>
        /// restituisc lo stile per il disegno
        /// </summary>
        public virtual string getStyle()
        {
            return "";
        }

        /// <summary>
        /// restituisce la coordinata x di inserimento
        /// </summary>
        public virtual double getX(int drawmode)
        {
            // The schema view reads the logical coordinate XLog, the GIS map reads Lat, and every
            // other mode reads X.
            if (drawmode==(int)zenlelixDrawModeType.schema)
                return getVarD("XLog");
            else if (drawmode == (int)zenlelixDrawModeType.planimetriaGIS)
                return getVarD("Lat");
            else
                return getVarD("X");
        }
        /// <summary>
        /// restituisce la coordinata y di inserimento
        /// </summary>
        public virtual double getY(int drawmode)
        {
            // Mirrors getX: schema reads YLog, GIS reads Lng, every other mode reads Y.
            if (drawmode == (int)zenlelixDrawModeType.schema)
                return getVarD("YLog");
            else if (drawmode == (int)zenlelixDrawModeType.planimetriaGIS)
                return getVarD("Lng");
            else
                return getVarD("Y");
        }
        /// <summary>
        /// imposta la coordinata x di inserimento
        /// </summary>
        public virtual void setX(int drawmode,double x)
        {
            // Only plan, GIS and schema modes are written; any other mode, for example
            // assonometria, leaves the data unchanged even though getX for that mode reads X.
            if (drawmode==(int)zenlelixDrawModeType.pianta)
                setVar("X", x);
            else if (drawmode == (int)zenlelixDrawModeType.planimetriaGIS)
                setVar("Lat", x);
            else if (drawmode == (int)zenlelixDrawModeType.schema)
                setVar("XLog", x);
        }
        /// <summary>
        /// imposta la coordinata y di inserimento
        /// </summary>
        public virtual void setY(int drawmode, double y)
        {
            // Same mode mapping as setX; unlisted modes write nothing.
            if (drawmode==(int)zenlelixDrawModeType.pianta)
                setVar("Y", y);
            else if (drawmode == (int)zenlelixDrawModeType.planimetriaGIS)
                setVar("Lng", y);
            else if (drawmode == (int)zenlelixDrawModeType.schema)
                setVar("YLog", y);
        }

        public virtual string[] getTemaProperties()
        {
            // Default theme properties offered to the user: the unassigned entry and ID.
            return new string[] { "(non assegnato)", "ID" };
        }

        /// <summary>
        /// Maps a draw mode number to the graph type name; modes other than plan, 3D and schema
        /// give an empty string.
        /// </summary>
        public static string getGraphType(int drawmode)
        {
            if (drawmode == (int)zenlelixDrawModeType.pianta)
                return "pianta";
            else if (drawmode == (int)zenlelixDrawModeType.assonometria)
                return "3D";
            else if (drawmode == (int)zenlelixDrawModeType.schema)
                return "schema";
            else
                return "";
        }
        #region oggetti grafici
        public virtual string getLayerName(zenlelixDrawMode mode)
        {
            // Layer name is the component's layer prefix followed by the object name, so every
            // object of a type shares one layer regardless of draw mode.
            string layer = component.getPrefixLayer() + this.objectName();
            return layer;
        }

        /// <summary>
        /// disegna l'oggetto
        /// </summary>
        public virtual void draw(zenlelixDrawMode mode)
        {
        }

        public virtual zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            return null;
        }
        public virtual zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            return null;
        }
        /// <summary>
        /// vero se va visualizzato in 3D
        /// </summary>
        /// <returns></returns>
        public virtual bool view3D()
        {
            return false;
        }
        #endregion
        #endregion

        #region Unità di misura
        // unità di misura
        public virtual uSdM getModeUdm(string varname)
        {
            // An "SI" unit setting selects column 0 of the property's SdMAttribute.udm array; any
            // other setting selects column 1.
            if (component.units.udm.Equals("SI"))
                return getSdM(varname, 0);
            else
                return getSdM(varname, 1);
        }

        public virtual uSdM getSdM(string propertyName, int mode)
        {
            // Finds the property by name, returns udm[mode] from its first SdMAttribute, or
            // undefined when the property or the attribute is missing; mode must be a valid index
            // into that array.
            PropertyInfo pi = this.GetType().GetProperty(propertyName);
            if (pi != null && !propertyName.Equals(""))
            {
                object[] att = pi.GetCustomAttributes(false);
                foreach (Attribute a in att)
                {
                    if (a.GetType().Name.Equals("SdMAttribute"))
                    {
                        return ((SdMAttribute)a).udm[mode];
                    }
                }
                return uSdM.undefined;
            }
            else
                return uSdM.undefined;
        }
        public virtual uSdM getSdM(int propertyIndex, int mode)
        {
            // propertyIndex is 1-based over GetProperties(), the same numbering used by the other
            // index-based accessors; 0 or a value past the count throws instead of returning
            // undefined.
            PropertyInfo pi = this.GetType().GetProperties()[propertyIndex - 1];
            if (pi != null)
            {
                object[] att = pi.GetCustomAttributes(false);
                foreach (Attribute a in att)
                {
                    if (a.GetType().Name.Equals("SdMAttribute"))
                    {
                        return ((SdMAttribute)a).udm[mode];
                    }
                }
                return uSdM.undefined;
            }
            else
                return uSdM.undefined;
        }
        #endregion

        public string getExt()
        {
            // Drops the first character of the model extension, for example ".zlx" becomes "zlx".
            string ext = component.getModelExt();
            ext = ext.Substring(1);
            return ext;
        }
        public zenlelixApp getApp()
        {
            // Returns the application held statically by the task manager, the same for every
            // object.
            return zenlelixTaskManager.app;
        }

        #region azioni
        public int findActionByName(string name)
        {
            // Looks up the name in the dictionary from getCommands and returns its command code; a
            // missing name, or a null dictionary, gives none.
            Dictionary<string, zenlelixActionCommand> cmds = getCommands();
            if (cmds!=null)
            {
                zenlelixActionCommand ac;
                if(cmds.TryGetValue(name,out ac))
                    return ac.cmd;
            }
            return (int)zenlelixActionCommandList.none;
        }
        /// <summary>
        /// lista dei comandi
        /// </summary>
        /// <returns>lista dei comandi supportati</returns>
        public virtual Dictionary<string,zenlelixActionCommand> getCommands()
        {
            // A new empty dictionary on each call, so the base supports no named commands.
            return new Dictionary<string,zenlelixActionCommand>();
        }

        /// <summary>
        /// esegue l'azione
        /// </summary>
        /// <returns>vero se l'azione è supportata</returns>
        public virtual bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // False tells the caller the action was not handled.
            return false;
        }
        /// <summary>
        /// esegue l'azione dall'oggetto dell'opzione di visualizzazione
        /// </summary>
        /// <returns>vero se l'azione è supportata</returns>
        public virtual bool ExecuteAction(object zenlelixViewOptionObject)
        {
            return false;
        }

        /// <summary>
        /// verifica l'azione su questo oggetto
        /// </summary>
        public virtual zenlelixCheck CheckAction(int action)
        {
            // Every action is allowed by default.
            return zenlelixCheck.getTrue();
        }
        /// <summary>
        /// verifica l'azione su questo oggetto
        /// </summary>
        public virtual zenlelixCheck CheckAction(zenlelixActionCommand ac)
        {
            // The command object is reduced to its cmd code, so overriding the int overload also
            // covers this one.
            return CheckAction(ac.cmd);
        }
        /// <summary>
        /// svletta l'azione su questo oggetto
        /// </summary>
        public virtual zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Returns the same command unchanged.
            return ac;
        }

        /// <summary>
        /// vero se il comando è abilitato
        /// </summary>
        public virtual bool isEnabledCommand(string title, zenlelixDrawMode mode)
        {
            return true;
        }
        /// <summary>
        /// vero se il child è abilitato
        /// </summary>
        public virtual bool isEnabledChild(string child, zenlelixDrawMode mode)
        {
            return true;
        }
        /// <summary>
        /// vero se il comando è abilitato
        /// </summary>
        public virtual bool isEnabledViewMode(string title, zenlelixDrawMode mode)
        {
            return true;
        }
        /// <summary>
        /// restituisce l'azione corrispondente al titolo
        /// </summary>
        /// <returns></returns>
        public virtual int getActionByName(string name)
        {
            // Always none in the base class, unlike findActionByName, which searches getCommands.
            return (int)zenlelixActionCommandList.none;
        }
        /// <summary>
        /// stringa del comando grafico
        /// </summary>
        /// <returns></returns>
        public virtual string getNewCommand()
        {
            return "";
        }
        /// <summary>
        /// vero se il comando di inserimento è utilizzabile
        /// </summary>
        /// <returns></returns>
        public virtual bool canNew()
        {
            return true;
        }
        /// <summary>
        /// vero se il comando di inserimento è utilizzabile
        /// </summary>
        /// <returns></returns>
        public virtual bool isEnabledInView(zenlelixObject view)
        {
            return true;
        }

        /// <summary>
        /// restituisce il codice del linguaggio
        /// </summary>
        /// <returns></returns>
        public virtual string language()
        {
            // Compared with component.language to decide whether display names and descriptions
            // are translated.
            return "IT-it";
        }

        #endregion

        #region eventi
        /// <summary>
        /// restituisce la lista dei riferimenti
        /// </summary>
        /// <returns></returns>
        public virtual List<zenlelixObjectEvent> getListener()
        {
            // Null means the object registers no event listeners.
            return null;
        }
        /// <summary>
        /// evento da chiamare su uscita dal programma
        /// </summary>
        public virtual void onExit()
        {
        }
        /// <summary>
        /// prima della stampa
        /// </summary>
        public virtual void onBeforePrint()
        {
        }
        /// <summary>
        /// pima di cambiare la scheda dopo la selezione di un comando di dataedit
        /// </summary>
        public virtual void onDataEditShow()
        {
        }

        /// <summary>
        /// chiamato in copiaclipboard a livello applicazione
        /// </summary>
        public virtual void onCopyClipboard()
        {
        }
        /// <summary>
        /// chiamato in incollaclipboard a livello applicazione
        /// </summary>
        public virtual void onPasteClipboard()
        {
        }

        /// <summary>
        /// evento ricevuto
        /// </summary>
        public virtual void onEvent(zenlelixObjectEvent objEvent)
        {
        }

        /// <summary>
        /// evento di cancellazione di un oggetto
        /// </summary>
        /// <returns>1 per successo, 2 per testa la conferma</returns>
        public virtual int onRemoving()
        {
            // The base returns 0 and performs no removal work.
            return 0;
        }

        /// <summary>
        /// evento di cancellazione di un oggetto
        /// </summary>
        public virtual void onAfterRemove()
        {
        }
        #endregion

        #region eventi wizard
        /// <summary>
        /// evento prima di inserire gli elementi
        /// </summary>
        virtual public void onBeforeInsert(string mode)
        {
        }
        /// <summary>
        /// evento dopo aver inserito gli elementi
        /// </summary>
        virtual public void onAfterInsert(string mode)
        {
        }

        /// <summary>
        /// evento cambio variabile
        /// </summary>
        virtual public void onChangeDrawParameter(string var, double value)
        {
        }
        /// <summary>
        /// evento di inserimento di nuovo oggetto
        /// </summary>
        public virtual void onAlternativeNewObject()
        {
        }
        /// <summary>
        /// vero se la proprietà ha la guida in esterno
        /// </summary>
        public virtual bool IsPropertyHelpExternal()
        {
            return false;
        }
        #endregion
        #region stampa
        /// <summary>
        /// stampa un documento, restituisce il filename del file stampato o vuoto
        /// </summary>
        public virtual string printDocument(int index, string title, int mode)
        {
            return ""; // nullo per non gestito
        }

        /// <summary>
        /// template da utilizzare (file docx)
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual string getDocumentTemplate(int index)
        {
            // Empty means no DOCX template is declared for the index.
            return "";
        }
        /// <summary>
        /// opzioni di stampa dell'oggetto
        /// </summary>
        public virtual void setPrintObjectOption(int mode, zenlelixPrintDocument print)
        {
        }
        /// <summary>
        /// opzioni di stampa dell'elenco
        /// </summary>
        public virtual void setPrintListOption(int mode, zenlelixPrintDocument print)
        {
        }
        /// <summary>
        /// restituisce il filename per l'inserimento dei dati nel dataedit
        /// </summary>
        public virtual string getDataEditTemplate(int mode)
        {
            // The template path is chosen by the component from this object and the mode.
            return component.getDataEditTemplateFilename(this, mode); // 0=edit, 1=view, 2=input
        }
        /// <summary>
        /// nome del documento di output
        /// </summary>
        public virtual string getDataEditOutput()
        {
            return "";
        }
        /// <summary>
        /// formato per la stampa data edit (doc, pdf, ....)
        /// </summary>
        public virtual string getDataEditOutputFormat(int mode)
        {
            // Mode 1 uses the edit format setting (default "docx"); any other mode uses the view
            // format setting (default "pdf").
            string format = zenlelixConfig.getValue("Document.ViewFormat", "pdf");
            if (mode == 1)
                format = zenlelixConfig.getValue("Document.EditFormat", "docx");
            return format;
        }
        /// <summary>
        /// restituisce il filename per l'inserimento dei dati nel dataedit
        /// </summary>
        public virtual string getDataListTemplate(int mode)
        {
            return component.getDataListTemplateFilename(this, mode); // 0=edit, 1=view, 2=input, 3=solo tabella
        }
        /// <summary>
        /// restituisce il filename per la stampa
        /// </summary>
        public virtual string printObject(int mode)
        {
            // Always uses the edit-mode (0) template; mode affects only the output format.
            string template = getDataEditTemplate(0);
            // A missing template yields an empty path and nothing is printed.
            if (!File.Exists(template))
                return "";
            zenlelixPrintDocument print = new zenlelixPrintDocument(component, objectName(), index);
            print.setFormatExt(getDataEditOutputFormat(mode));
            // The working folder for the document is the template's own folder.
            string tmpdir = Path.GetDirectoryName(template) + "\\";
            // Target path for the finished file; the base getDataEditOutput returns an empty
            // string.
            string output = getDataEditOutput();
            // The steps run in a fixed order: conditional blocks, tables, blocks, images and text
            // conversion are processed on the opened template before close(true) writes the
            // result.
            print.open(template, tmpdir);
            setPrintObjectOption(mode, print);
            print.testConditionalBlocks(2);
            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();
            print.close(true);

            try
            {
                // The generated file is copied to the requested output and the temporary one
                // deleted; if copying fails, for example because the base empty output path makes
                // File.Copy throw, the temporary file's path is returned instead.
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
        /// restituisce il filename per la stampa
        /// </summary>
        public virtual string printList(string filter, int mode)
        {
            // The list template depends on mode; a missing file yields an empty path.
            string template = getDataListTemplate(mode);
            if (!File.Exists(template))
                return "";

            // The hook runs before the document is created so an override can prepare data that
            // the template reads.
            onBeforePrint();

            // List printing always builds the document for position 1 rather than for this
            // object's index.
            zenlelixPrintDocument print = new zenlelixPrintDocument(component, objectName(), 1);
            print.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            // Mode 1 replaces the view format with the edit format.
            if (mode == 1) print.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
            print.open(template);
            // The filter parameter hides the static filter field; an empty string adds no filter,
            // and a null one throws on Equals.
            if (!filter.Equals(""))
                print.addFilter(this.zenlelixType(), filter);
            print.expandTables(true);
            print.convertText();
            print.close();
            return print.getOutput();
        }

        /// <summary>
        /// stampa dal modello del template documentato
        /// </summary>
        /// <param name="template"></param>
        /// <param name="mode">in uscita una tabella estesa a video, per la stampa in htm, in stampa non estesa il primo sheet, se lo spreadsheet è vuoto lo crea</param>
        /// <returns></returns>
        public virtual string printTemplate(string template, int mode)
        {
            // mode 0 produces the view format (default "pdf") and any other mode the edit format
            // (default "docx").
            zenlelixPrintDocument print = new zenlelixPrintDocument(component, objectName(), index);
            if (mode == 0)
                print.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else
                print.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
            print.open(template);
            // setProcess values report progress from 30 to 100 as the stages complete.
            print.setProcess(30);
            // IF blocks and conditional blocks are resolved before blocks and tables are expanded,
            // then text is converted and trimmed.
            print.testIFBlocks();
            print.testConditionalBlocks();
            print.setProcess(50);
            print.expandBlocks();
            print.setProcess(60);
            print.expandTables(true);
            print.setProcess(80);
            print.convertText();
            print.trim();
            print.setProcess(100);
            print.close();
            return print.getOutput();
        }


        /// <summary>
        /// opzioni di stampa
        /// </summary>
        public virtual zenlelixTypes getPrintOptions()
        {
            // none means no print options are offered.
            return zenlelixTypes.none;
        }
        #endregion

        #region Operazioni

        #region Lettura Variabili
        public double [] getVarDA(string varname)
        {
            string valuestr = getVarS(varname);
            if (object.Equals(valuestr, null))
                return null;
            if (valuestr.Equals(""))
                return null;
            string[] values = valuestr.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (values.Length < 1)
                return null;
            double[] varvalues=new double[values.Length];
            for (int i=1;i<=values.Length;i++)
            {
                varvalues[i-1]=Convert.ToDouble(values[i - 1], CultureInfo.InvariantCulture);
            }
            return varvalues;
        }

        #endregion

        #region Lettura e Scrittura Variabili
        /// <summary>
        /// imposta un array di valori
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="v"></param>
        public void setVarDA(string varname, double[] values)
        {
            // Does nothing when the object has no own row, even if index is positive.
            if (object.Equals(row, null))
                return;
            string valuestr="";
            // Joins with semicolons in invariant culture, for example [1.5, 2] becomes "1.5;2",
            // then stores through the string setVar overload.
            for (int i = 1; i <= values.Length; i++)
            {
                if (i > 1)
                    valuestr += ";";
                valuestr += values[i - 1].ToString(CultureInfo.InvariantCulture);
            }
            setVar(varname, valuestr);
        }
        /// <summary>
        /// index is 1-based; when the stored array is shorter it is grown with zeros, so "4;5" with
        /// index 4 and value 9 becomes "4;5;0;9", and index 0 throws.
        /// </summary>
        public void setVarDA(string varname, int index, double value)
        {
            if (object.Equals(row, null))
                return;
            double[] values = getVarDA(varname);
            if (values!=null && values.Length<index)
            {
                double[] values1=new double[index];
                for (int i = 1; i <= values.Length; i++)
                    values1[i-1] = values[i-1];
                values = values1;
            }
            else if (values == null)
                values = new double[index];
            values[index - 1] = value;
            setVarDA(varname, values);
        }

        /// <summary>
        /// restituisce il valore della variabile dalla riga dei dati
        /// </summary>
        public object getVar(string varname)
        {
            // Picks the component row for an indexed object and the own row for a detached one.
            DataRow dr = null;
            if (index > 0)
                dr = component.getDataRow(zenlelixType(), index);
            else
                dr = row;
            if (!object.Equals(dr, null))
            {
                try
                {
                    // A DBNull value is overwritten in the row with "0", so reading a column also
                    // writes to it; a missing column makes the indexer throw and the method
                    // returns null.
                    if (dr[varname] == (object)DBNull.Value)
                        dr[varname] = "0";
                }
                catch
                {
                    return null;
                }
            }
            if (!object.Equals(dr, null))
            {
                // DateTime values come back as the short date string of the current culture; every
                // other value is returned as stored.
                if (dr[varname].GetType().FullName.Equals("System.DateTime"))
                    return ((DateTime)dr[varname]).ToShortDateString();
                else
                    return dr[varname];
            }
            else
                return null;
        }

        public string getVarS(string varname)
        {
            // Convert.ToString turns a null result into an empty string, so getVarS never returns
            // null.
            return Convert.ToString(getVar(varname));
        }

        public double[] getVarDArray(string varname)
        {
            // Parsing of the stored text is delegated to ExtStrings.splitToDoubles.
            return ExtStrings.splitToDoubles(getVarS(varname));
        }

        public string getVarS0(string varname)
        {
            // Hides the "0" that getVar writes into empty columns, so an unset value shows as an
            // empty string.
            string s = Convert.ToString(getVar(varname));
            if (s.Equals("0"))
                return "";
            else
                return s;
        }

        public double getVarD(string varname)
        {
            // The thread culture is switched to the component's culture so the stored text is
            // parsed with the model's decimal separator, then restored.
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.zenlelixCulture;
            double value = Convert.ToDouble(getVar(varname));
            Thread.CurrentThread.CurrentCulture = oldCulture;
            return value;
        }

        /// <summary>
        /// restituisce il valore convertito nell'unità di misura richiesta
        /// </summary>
        public double getVarD(string varname, uSdM uOut)
        {
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.zenlelixCulture;
            double value = Convert.ToDouble(getVar(varname));
            Thread.CurrentThread.CurrentCulture = oldCulture;
            // The stored unit is taken from udm column 0 of the property's SdMAttribute and the
            // value is converted from it to uOut.
            uSdM uIn = getSdM(varname, 0);
            return SdM.Convert(uIn, uOut, value);
        }

        public int getVarI(string varname)
        {
            string s = getVarS(varname);
            int value = 0;
            // A value that does not parse as an integer gives 0, for example "3.5" or "abc".
            int.TryParse(s, out value);
            return value;
        }

        public bool getVarB(string varname)
        {
            // "0" and empty count as false; other text must parse with bool.TryParse, so "True" is
            // true while "1" is false.
            string s = getVarS(varname);
            if (s.Equals("0") || s.Equals(""))
                return false;
            bool value = false;
            bool.TryParse(s, out value);
            return value;
        }

        /// <summary>
        /// An empty DBNull date is replaced by today's date in the row itself; with no row the
        /// method returns today, and a non-date column makes the cast throw.
        /// </summary>
        public DateTime getVarDateTime(string varname)
        {
            DataRow dr;
            if (index > 0)
                dr = component.getDataRow(zenlelixType(), index);
            else
                dr = row;
            if (!object.Equals(dr, null) && dr[varname] == (object)DBNull.Value)
                dr[varname] = DateTime.Today;
            if (!object.Equals(dr, null))
                return (DateTime)dr[varname];
            else
                return DateTime.Today;
        }

        public void setVar(string varname, object value)
        {
            // Forwards to the object overload with change tracking enabled.
            setVar(varname, value, false);
        }

        public void setVar(string varname, string value)
        {
            // Forwards to the string overload, which is the only one that reports renames and can
            // push the value to the database even when it is unchanged.
            setVar(varname, value, false);
        }

        /// <summary>
        /// A limit registered in the component's static propertiesLimits under "objectName.varname"
        /// is checked first; an out-of-range value shows a message and is not stored, while
        /// detached objects (index 0) always pass.
        /// </summary>
        public void setVar(string varname, double value)
        {
            string range = "";
            if (zenlelixComponent.propertiesLimits != null && zenlelixComponent.propertiesLimits.TryGetValue(objectName() + "." + varname, out range))
            {
                if (!checkRange(varname, value, range))
                {
                    showRange(varname, range);
                    return;
                }
            }
            setVar(varname, value, false);
        }

        public void setVar(string varname, double[] values)
        {
            // The array is merged into a single string by ExtStrings and stored through the string
            // overload.
            setVar(varname, ExtStrings.mergeFromDoubles(values));
        }

        public void setVar(string varname, DateTime value)
        {
            setVar(varname, value, false);
        }

        /// <summary>
        /// Writes the value when a row exists, then updates tracking: with a
        /// zenlelixFlagsAttribute, bModify marks the table modified unless bNotModifyTable is set
        /// and bCalculate raises the recalculation flag on a real change; without the attribute the
        /// table is marked modified only when an old value existed and differs. This overload never
        /// writes to the database.
        /// </summary>
        public void setVar(string varname, object value, bool bNotModifyTable)
        {
            DataRow dr;
            object oldValue = null;
            if (index > 0)
                dr = component.getDataRow(zenlelixType(), index);
            else
                dr = row;
            if (!object.Equals(dr, null))
            {
                oldValue = dr[varname];
                dr[varname] = value;
            }
            zenlelixFlagsAttribute flags = getFlagsAttribute(varname);
            if (!object.Equals(flags, null))
            {
                if (!bNotModifyTable && flags.bModify)
                    component.setModified(zenlelixType(), true);
                if (flags.bCalculate && !value.Equals(oldValue))
                    component.bCalculate = true;
            }
            else if (!object.Equals(oldValue, null) && !oldValue.Equals(value))
                component.setModified(zenlelixType(), true);
        }

        public void setVar(string varname, string value, bool bNotModifyTable)
        {
            DataRow dr;
            int type = zenlelixType();
            if (index > 0)
                dr = component.getDataRow(type, index);
            else
                dr = row;
            if (!object.Equals(dr, null))
            {
                // The old value is captured as invariant text before assignment so it can be
                // compared with the new string.
                string oldValue = Convert.ToString(dr[varname], CultureInfo.InvariantCulture);
                try
                {
                    // An assignment the column rejects is ignored and the rest of the tracking
                    // still runs.
                    dr[varname] = value;
                }
                catch
                {
                }
                // Renaming through the Nome column notifies the component with the type, the row's
                // ID, and the old and new names.
                if (varname.Equals("Nome") && !value.Equals(oldValue))
                    component.OnChangeProperty(zenlelixType(), (int)dr["ID"], varname, oldValue, value);
                zenlelixFlagsAttribute flags = getFlagsAttribute(varname);
                if (!object.Equals(flags, null))
                {
                    if (!bNotModifyTable && flags.bModify)
                        component.setModified(zenlelixType(), true);
                    if (flags.bCalculate && !value.Equals(oldValue))
                        component.bCalculate = true;
                }
                else if (oldValue != value)
                    component.setModified(zenlelixType(), true);
            }
            // For database components the value is also written to the row's table, quoted with
            // single quotes doubled and null stored as empty text, but only when change tracking
            // is on, ExtList.indexOf for this type in ot_typesNoSQL returns 0 and ID is positive.
            if (component.isDb() && !bNotModifyTable && ExtList.indexOf(type, component.ot_typesNoSQL) == 0 && ID > 0)
                component.setVarDb(dr.Table.TableName, varname, "'" + (value ?? "").Replace("'", "''") + "'", "ID", ID.ToString());
        }

        public void setVar(string varname, DateTime value, bool bNotModifyTable)
        {
            DataRow dr;
            int type = zenlelixType();
            if (index > 0)
                dr = component.getDataRow(type, index);
            else
                dr = row;
            // Without a row nothing is stored or tracked.
            if (object.Equals(dr, null))
                return;
            DateTime oldValue = Convert.ToDateTime(dr[varname]);
            dr[varname] = value;
            zenlelixFlagsAttribute flags = getFlagsAttribute(varname);
            if (!object.Equals(flags, null))
            {
                if (!bNotModifyTable && flags.bModify)
                    component.setModified(zenlelixType(), true);
                // The flagged branch only raises flags and never writes to the database.
                if (flags.bCalculate && !value.Equals(oldValue))
                    component.bCalculate = true;
            }
            else if (oldValue != value)
            {
                component.setModified(zenlelixType(), true);
                // Without a flags attribute a changed date is also written to the database,
                // formatted with DateTime.ToString in the current culture.
                if (component.isDb() && !bNotModifyTable && ExtList.indexOf(type, component.ot_typesNoSQL) == 0)
                    component.setVarDb(dr.Table.TableName, varname, "'" + value.ToString() + "'", "ID", ID.ToString());
            }
        }

        public void setVar(string varname, double value, bool bNotModifyTable)
        {
            DataRow dr;
            int type = zenlelixType();
            if (index > 0)
                dr = component.getDataRow(type, index);
            else
                dr = row;
            if (object.Equals(dr, null))
                return;
            double oldValue = 0;
            // The previous value is parsed with the current culture; text that does not parse
            // counts as 0.
            double.TryParse(dr[varname].ToString(), out oldValue);
            // The incoming value is expressed in the component's display format for the property
            // and is converted into the unit stored in udm column 0 when the two differ.
            uSdM format = component.getPropertyFormat(this, varname);
            uSdM unit = getSdM(varname, 0);
            if (format != unit)
                dr[varname] = SdM.Convert(format, unit, value);
            else
                dr[varname] = value;
            zenlelixFlagsAttribute flags = getFlagsAttribute(varname);
            if (!object.Equals(flags, null))
            {
                if (!bNotModifyTable && flags.bModify)
                    component.setModified(zenlelixType(), true);
                // The change test compares the unconverted input with the stored old value, so
                // with differing units a value that maps to the same stored number can still count
                // as changed.
                if (flags.bCalculate && !value.Equals(oldValue))
                    component.bCalculate = true;
            }
            else if (oldValue != value)
            {
                component.setModified(zenlelixType(), true);
                // An unflagged change is pushed to the database as the converted value's ToString
                // text.
                if (component.isDb() && !bNotModifyTable && ExtList.indexOf(type, component.ot_typesNoSQL) == 0)
                    component.setVarDb(dr.Table.TableName, varname, dr[varname].ToString(), "ID", ID.ToString());
            }
        }

        public void setVar(string varname, int value)
        {
            // The integer is stored as text through the string overload, so the string overload's
            // database write can apply.
            setVar(varname, value.ToString());
        }

        public void setVar(string varname, bool value)
        {
            // Stored as "True" or "False", which getVarB reads back through bool.TryParse.
            setVar(varname, value.ToString());
        }

        /// <summary>
        /// The set-and-return helpers pass true for bNotModifyTable, so flagged properties do not
        /// mark the table modified and nothing is pushed to the database.
        /// </summary>
        public double setVarD(string varname, double value)
        {
            setVar(varname, value, true);
            return value;
        }

        public int setVarI(string varname, int value)
        {
            // The integer goes through the double overload, so unit conversion applies to it.
            setVar(varname, (double)value, true);
            return value;
        }

        public bool setVarB(string varname, bool value)
        {
            // The cast selects the object overload, which only writes the row and updates flags.
            setVar(varname, (object)value, true);
            return value;
        }

        public string setVarS(string varname, string value)
        {
            setVar(varname, value, true);
            return value;
        }

        /// <summary>
        /// imposta il valore solo se compreso nel range
        /// </summary>
        public void setVarRange(string varname, double value)
        {
            // Uses the property's RangeAttribute; a value that passes is then stored through the
            // double overload, which may still reject it against propertiesLimits.
            if (checkRange(varname, value))
                setVar(varname, value);
            else
                showRange(varname);
        }

        /// <summary>
        /// imposta un percorso scritto nella forma "nome [cartella]"
        /// </summary>
        public void setVarSwapPath(string varname, string value)
        {
            // Matches a space, a bracket, then word characters, dots, backslashes, colons or bars,
            // then a closing bracket, and turns "name [folder]" into "folder\name"; for example
            // "a.dwg [dati]" becomes "dati\a.dwg", and text without the bracket part is stored
            // unchanged.
            Regex regex = new Regex("\\ {1}\\[{1}[\\w|\\.|\\\\|\\:]*\\]{1}");
            Match match = regex.Match(value);
            if (match.Success)
                value = match.Value.Substring(2, match.Value.Length - 3) + "\\" + value.Substring(0, match.Index);
            setVar(varname, value);
        }

        public string getVarS2(string varName, string[] list)
        {
            // Returns the stored value when it is one of the list items, otherwise the first item;
            // an empty list throws.
            string oldvalue = getVarS(varName);
            foreach (string item in list)
                if (item == oldvalue)
                    return oldvalue;
            return list[0];
        }

        public void setVar(string varName, string[] list, string value)
        {
            // Stores the value only when it appears in the list; a value not in the list leaves
            // the data unchanged.
            foreach (string item in list)
                if (item == value)
                    setVar(varName, item);
        }
        #endregion

        #region Ridisegno
        public virtual void redraw(zenlelixDrawMode mode)
        {
            // The object's existing links are removed from the view before draw adds them again,
            // then the view repaints; a null mode does nothing.
            if (mode != null)
            {
                removeFromDraw(mode.view);
                draw(mode);
                mode.view.redraw();
            }
        }

        public virtual void redraw(object sender)
        {
            // Acts only when the sender's ToString matches that CAD view type name, then redraws
            // in the view's current draw mode.
            if (sender.ToString().Equals("melnoMex.edsCADView"))
                redraw(((IEdsCADView)sender).getZenlelixDrawMode());
        }

        public virtual void redraw()
        {
            // Redraws the object in every open view of CAD type, each with its own draw mode.
            foreach (IEdsView view in component.views)
            {
                if (view.getTypeView() == (int)zenlelixFormView.cad)
                {
                    IEdsCADView cadView = view as IEdsCADView;
                    zenlelixDrawMode mode = cadView.getZenlelixDrawMode();
                    removeFromDraw(mode.view);
                    draw(mode);
                    mode.view.redraw();
                }
            }
        }

        public virtual void redraw(IEdsCADView cadview)
        {
            foreach (IEdsView view in component.views)
            {
                if (view.getTypeView() == (int)zenlelixFormView.cad)
                {
                    IEdsCADView cadView = view as IEdsCADView;
                    zenlelixDrawMode mode = cadView.getZenlelixDrawMode();
                    // Only views whose draw mode equals the one of the given view are redrawn.
                    if (mode.Equals(cadview.getZenlelixDrawMode()))
                    {
                        removeFromDraw(mode.view);
                        draw(mode);
                        mode.view.redraw();
                    }
                }
            }
        }

        public virtual void redraw(IEdsCADView cadview, int drawmode_new)
        {
            foreach (IEdsView view in component.views)
            {
                if (view.getTypeView() == (int)zenlelixFormView.cad)
                {
                    IEdsCADView cadView = view as IEdsCADView;
                    zenlelixDrawMode mode = cadView.getZenlelixDrawMode();
                    if (mode.Equals(cadview.getZenlelixDrawMode()))
                    {
                        removeFromDraw(mode.view);
                        // drawmode is overwritten on the mode object obtained from the view before
                        // drawing, so draw sees the new mode.
                        mode.drawmode = drawmode_new;
                        draw(mode);
                        mode.view.redraw();
                    }
                }
            }
        }

        public virtual void removeFromDraw()
        {
            // Removes the object's links from every CAD view and repaints each one, without
            // drawing it again.
            foreach (IEdsView view in component.views)
            {
                if (view.getTypeView() == (int)zenlelixFormView.cad)
                {
                    IEdsCADView cadView = view as IEdsCADView;
                    zenlelixDrawMode mode = cadView.getZenlelixDrawMode();
                    removeFromDraw(mode.view);
                    mode.view.redraw();
                }
            }
        }

        public virtual void removeFromDraw(IEdsDrawView view)
        {
            // Links are identified by type and ID, so an object whose ID reads as 0 matches only
            // links stored with ID 0.
            view.removeLink(zenlelixType(), ID);
        }

        public virtual void drawReference(zenlelixDrawMode mode, zenlelixReference objRef)
        {
        }

        public virtual string getBlockRef(int drawmode)
        {
            return "";
        }

        public virtual string getBlockRef(zenlelixDrawMode drawmode, string blockName)
        {
            return "";
        }

        public virtual double[] getBlockInsert(int drawmode)
        {
            // Default insertion values returned for every draw mode.
            return new double[] { 1, 1, 0 };
        }
        #endregion

        #region Riferimenti
        public virtual zenlelixRifInfo getChildRif()
        {
            // Default reference built from (0, 0, 0, 1, 0); getRif(objView) starts from the same
            // value before adding container offsets.
            return new zenlelixRifInfo(0, 0, 0, 1, 0);
        }

        public virtual zenlelixRifInfo getChildRif(zenlelixDrawMode mode)
        {
            return new zenlelixRifInfo(0, 0, 0, 1, 0);
        }

        public virtual zenlelixRifInfo getChildRif(double x, double y)
        {
            // The coordinates are ignored and the plain child reference is returned.
            return getChildRif();
        }

        public virtual zenlelixRifInfo getChildRif(zenlelixObject elem)
        {
            return getChildRif();
        }

        public virtual zenlelixRifInfo getRif()
        {
            return new zenlelixRifInfo(0, 0, 0, 1, 0);
        }

        public virtual zenlelixRifInfo getRif(double x, double y)
        {
            return getRif();
        }

        /// <summary>
        /// restituisce il riferimento dell'oggetto rispetto alla vista, sommando i punti base dei contenitori
        /// </summary>
        public virtual zenlelixRifInfo getRif(zenlelixObject objView)
        {
            // Walks up the container chain from this object, adding each container's base point to
            // x, y and z until a container of the view's type is reached; the object's own base
            // point is not added. For example, with parent B at (10, 5, 0) inside view C at (2, 0,
            // 0), the result is (12, 5, 0).
            zenlelixObject currentObj = this;
            zenlelixObject parentObj = null;
            zenlelixRifInfo rif = new zenlelixRifInfo(0, 0, 0, 1, 0);
            // An object viewed in its own type, or an object and a view that both have no parent,
            // get the unshifted reference.
            if (objView.zenlelixType() == currentObj.zenlelixType())
                return rif;
            if (object.Equals(getParent(), null) && object.Equals(objView.getParent(), null))
                return rif;
            do
            {
                // A parent value containing a dot is treated as a link like those produced by
                // getLink and resolved directly.
                if (!object.Equals(currentObj.parent, null) && Enumerable.Contains(currentObj.parent, '.'))
                    parentObj = zenlelixObjectLink.getZenlelixObject(component, currentObj.parent);
                else if (!object.Equals(currentObj.zenlelixParentRelation(), null))
                {
                    // A relation starting with "$" names a fixed parent ID; otherwise the parent
                    // is found where its relation[1] column equals this object's relation[0]
                    // column.
                    if (currentObj.zenlelixParentRelation()[0].StartsWith("$"))
                    {
                        string id = currentObj.zenlelixParentRelation()[0].Substring(1);
                        parentObj = component.getObject(currentObj.zenlelixParent(), id, currentObj.zenlelixParentRelation()[1]);
                    }
                    else
                        parentObj = component.getObject(currentObj.zenlelixParent(), currentObj.zenlelixParentRelation()[1], currentObj.getVarS(currentObj.zenlelixParentRelation()[0]), false);
                }
                else
                {
                    // Objects of type 113 take the first object of their own type as the view and
                    // stop, so no offset is added and the reference comes back unchanged.
                    if (currentObj.zenlelixType() == 113)
                    {
                        parentObj = component.getObject(currentObj.zenlelixType(), 1);
                        objView = parentObj;
                        break;
                    }
                    // Without a link or relation the first object of the parent type is used as
                    // container.
                    parentObj = component.getObject(currentObj.zenlelixParent(), 1);
                }
                // A missing container ends the walk early with the offsets gathered so far.
                if (object.Equals(parentObj, null))
                    break;
                point3D basePoint = parentObj.getBasePoint();
                rif.x += basePoint.x;
                rif.y += basePoint.y;
                rif.z += basePoint.z;
                currentObj = parentObj;
            } while (parentObj.zenlelixType() != objView.zenlelixType());

            // When the walk stopped before reaching the view's type, the view's own offset from
            // the last container is subtracted so both are measured from the same place.
            if (currentObj.zenlelixType() != objView.zenlelixType())
            {
                zenlelixRifInfo viewRif = objView.getRif(currentObj);
                rif.x -= viewRif.x;
                rif.y -= viewRif.y;
                rif.z -= viewRif.z;
            }
            return rif;
        }

        public virtual zenlelixRifInfo getRif(zenlelixObject objView, zenlelixDrawMode mode)
        {
            return new zenlelixRifInfo(0, 0, 0, 1, 0);
        }

        public virtual point3D getAbsPoint()
        {
            // Base objects sit at the origin; subclasses override to report their real position.
            return new point3D(0, 0, 0);
        }

        public virtual point3D getBasePoint()
        {
            return new point3D(0, 0, 0);
        }

        public virtual point3D getBasePoint(string partName)
        {
            // The part name is ignored and the whole object's base point is returned.
            return getBasePoint();
        }

        public virtual point3D getGlobalCoords(zenlelixObject zenlelixObj, point3D pt)
        {
            return null;
        }

        public virtual point3D getGlobalCoords(zenlelixDrawMode mode, zenlelixObject zenlelixObj, point3D pt)
        {
            return null;
        }

        public virtual double getZ(double x, double y, uSdM u, bool bFast)
        {
            return 0;
        }

        public virtual string getLabelCoords(zenlelixDrawMode mode, double x, double y)
        {
            return "";
        }

        public virtual string getLabelCoordsExtra(zenlelixDrawMode mode, double x, double y)
        {
            return "";
        }
        #endregion

        #region Riga dati e proprietà
        public virtual DataRow getDataRow()
        {
            // Returns only the own row field, even for indexed objects whose data is read from the
            // component row.
            return row;
        }

        public virtual void createDataRow()
        {
            // Keeps an existing row; see the overload below.
            createDataRow(false);
        }

        /// <summary>
        /// crea la riga dei dati inizializzando i valori nulli
        /// </summary>
        public virtual void createDataRow(bool bRicreate)
        {
            // An existing row is kept unless bRicreate is true; a component without a table for
            // this type leaves row unchanged.
            if (!object.Equals(row, null) && !bRicreate)
                return;
            DataTable table = component.getDataTable(zenlelixType());
            if (object.Equals(table, null))
                return;
            // NewRow builds a row with the table's schema without adding it to the table, so the
            // object holds a detached row.
            row = table.NewRow();
            PropertyInfo[] props = getProperties();
            for (int i = 1; i <= props.Length; i++)
            {
                // Properties whose position exceeds the row's column count are skipped.
                if (i > row.ItemArray.Length)
                    continue;
                int col = table.Columns.IndexOf(props[i - 1].Name);
                if (col == -1)
                    continue;
                // Only columns still DBNull are filled, so column default values already set by
                // the table are kept.
                if (!row[col].GetType().FullName.Equals("System.DBNull"))
                    continue;
                Type propType = props[i - 1].PropertyType;
                // Numbers start at 0, dates at today, and other columns at an empty string,
                // falling back to 0 when the column rejects text.
                if (propType == typeof(double))
                    row[col] = 0;
                else if (propType == typeof(int))
                    row[col] = 0;
                else if (propType == typeof(DateTime))
                    row[col] = DateTime.Today;
                else
                {
                    try
                    {
                        row[col] = "";
                    }
                    catch
                    {
                        row[col] = 0;
                    }
                }
            }
        }

        public virtual List<zenlelixObjectRelationShip> getRelationShips()
        {
            return null;
        }

        /// <summary>
        /// vero se il valore è una chiave primaria valida
        /// </summary>
        public bool checkPrimaryKey(string propertyName, object value)
        {
            // The value must be a string; it is valid only when non-empty, at most 50 characters
            // long and made solely of letters, digits and + . _ # -, so "P-01.a" passes and "P 01"
            // fails. propertyName is not used.
            string key = (string)value;
            if (key.Equals(""))
                return false;
            if (key.Length > 50)
                return false;
            Regex regex = new Regex("[^a-zA-Z0-9+._#-]");
            return !regex.IsMatch(key);
        }

        public void showPrimaryKey(string propertyName)
        {
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.ShowMessage("Valore non valido: deve essere alfanumerico di max 20 caratteri e non già utilizzato");
        }

        public void syncronize(bool bSyncronize)
        {
            // Forwards to the component's table synchronization for this type with force off;
            // getCheckString and its siblings switch it off before a default write and back on
            // afterwards.
            component.syncronizeTable(zenlelixType(), bSyncronize, false);
        }

        public void syncronize(bool bSyncronize, bool bForce)
        {
            component.syncronizeTable(zenlelixType(), bSyncronize, bForce);
        }

        public virtual PropertyInfo[] getProperties()
        {
            // Public instance properties via reflection, used by createDataRow to decide which
            // columns to initialise.
            return GetType().GetProperties();
        }

        public virtual void setProperties()
        {
        }

        public virtual int getNProperties()
        {
            return GetType().GetProperties().Length;
        }

        /// <summary>
        /// The filter argument is ignored; every public property name is returned.
        /// </summary>
        public string[] getProperties(string filter)
        {
            List<string> names = new List<string>();
            foreach (PropertyInfo pi in GetType().GetProperties())
                names.Add(pi.Name);
            return names.ToArray();
        }

        public string[] getAllProperties()
        {
            return getProperties("");
        }

        public virtual string[] getProperties(int mode)
        {
            return null;
        }

        /// <summary>
        /// Returns a 0-based position, unlike the index-based accessors that take 1-based indexes;
        /// getPropertyValue(string) adds 1 to bridge the two.
        /// </summary>
        public virtual int getPropertyIndex(string Name)
        {
            PropertyInfo[] props = GetType().GetProperties();
            for (int i = 0; i < props.Length; i++)
                if (props[i].Name == Name)
                    return i;
            return -1;
        }

        public bool existProperty(string Name)
        {
            // Checks only reflected C# properties, not table columns or extended properties.
            return getPropertyIndex(Name) > -1;
        }

        public virtual Type getPropertyType(string Name)
        {
            PropertyInfo pi = GetType().GetProperty(Name);
            if (!object.Equals(pi, null))
                return pi.PropertyType;
            else
                return null;
        }

        public virtual string getPropertyName(int i)
        {
            // 1-based index into GetProperties().
            return GetType().GetProperties()[i - 1].Name;
        }

        public virtual Type getPropertyType(int i)
        {
            return GetType().GetProperties()[i - 1].PropertyType;
        }

        public virtual string getPropertyValue(int i)
        {
            PropertyInfo[] props = GetType().GetProperties();
            try
            {
                // Reads through the property getter, so most values come from getVar; a getter
                // error or an index out of range gives an empty string.
                return Convert.ToString(props[i - 1].GetValue(this, null));
            }
            catch
            {
                return "";
            }
        }

        public virtual string getPropertyValue(string Name)
        {
            int pos = getPropertyIndex(Name);
            // Names that are not C# properties are resolved as extended properties by the
            // component, with an empty default.
            if (pos != -1)
                return getPropertyValue(pos + 1);
            else
                return component.getExtendedProperty(this, Name, "");
        }

        public virtual object getPropertyObject(string Name)
        {
            int pos = getPropertyIndex(Name);
            if (pos == -1)
                return null;
            // Returns the getter's raw value, or null when the name is not a declared property.
            return GetType().GetProperties()[pos].GetValue(this, null);
        }

        /// <summary>
        /// restituisce il primo attributo della proprietà con il nome di tipo indicato
        /// </summary>
        private static Attribute findAttribute(PropertyInfo pi, string attributeName)
        {
            // Attributes are matched by their short type name, so any attribute class with that
            // simple name matches; the first match in GetCustomAttributes order wins.
            foreach (Attribute att in pi.GetCustomAttributes(false))
                if (att.GetType().Name.Equals(attributeName))
                    return att;
            return null;
        }

        public virtual string getRangeAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (object.Equals(pi, null))
                return null;
            Attribute att = findAttribute(pi, "RangeAttribute");
            // The range text is handed as is to zenlelixRange.inRange by checkRange; null means no
            // range.
            return att != null ? ((RangeAttribute)att).range : null;
        }

        public virtual zenlelixFlagsAttribute getFlagsAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (object.Equals(pi, null))
                return null;
            // This attribute drives the modified and recalculation flags in every setVar overload;
            // null means the property has none.
            return (zenlelixFlagsAttribute)findAttribute(pi, "zenlelixFlagsAttribute");
        }

        public virtual string getRangeAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "RangeAttribute");
            return att != null ? ((RangeAttribute)att).range : null;
        }

        public virtual bool getFilterColorAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "FilterColorAttribute");
            // Missing attribute means the filter-color option is off.
            return att != null ? ((FilterColorAttribute)att).bActive : false;
        }

        public virtual bool getJsonAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "JsonAttribute");
            // Only properties whose attribute is active are written by toJson.
            return att != null ? ((JsonAttribute)att).bActive : false;
        }

        public virtual string getDescriptionAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (object.Equals(pi, null))
                return null;
            Attribute att = findAttribute(pi, "DescriptionAttribute");
            return att != null ? ((System.ComponentModel.DescriptionAttribute)att).Description : null;
        }

        public virtual string getDBNoColumnAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (object.Equals(pi, null))
                return null;
            Attribute att = findAttribute(pi, "DBAttribute");
            return att != null ? ((System.ComponentModel.DescriptionAttribute)(object)att).Description : null;
        }

        public virtual string getConverterAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (pi == null)
                return null;
            Attribute att = findAttribute(pi, "TypeConverterAttribute");
            // Returns the converter's type name as text, not a converter instance.
            return att != null ? ((System.ComponentModel.TypeConverterAttribute)att).ConverterTypeName : null;
        }

        public virtual int getDecimalAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (pi == null)
                return -1;
            Attribute att = findAttribute(pi, "DecimalAttribute");
            // -1 signals a missing property or no DecimalAttribute, unlike getDec, which falls
            // back to 2.
            return att != null ? ((DecimalAttribute)att).dec : -1;
        }

        public virtual string getDescriptionAttribute(int propertyIndex)
        {
            // Translation applies under the same language test used by GetProperties.
            bool bLang = !component.language.Equals("") && language() != component.language;
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "DescriptionAttribute");
            if (att == null)
                return null;
            string description = ((System.ComponentModel.DescriptionAttribute)att).Description;
            // Translations are looked up under "objectName.propertyName", with the original text
            // as fallback.
            if (bLang)
                description = component.translateDescription(objectName() + "." + pi.Name, description);
            return description;
        }

        public virtual string getDisplayNameAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (object.Equals(pi, null))
                return null;
            Attribute att = findAttribute(pi, "DisplayNameAttribute");
            return att != null ? ((System.ComponentModel.DisplayNameAttribute)att).DisplayName : null;
        }

        public virtual string getDisplayNameAttribute(int propertyIndex)
        {
            bool bLang = !component.language.Equals("") && language() != component.language;
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "DisplayNameAttribute");
            if (att == null)
                return null;
            string displayName = ((System.ComponentModel.DisplayNameAttribute)att).DisplayName;
            if (bLang)
                displayName = component.translateDisplayName(objectName() + "." + pi.Name, displayName);
            return displayName;
        }

        public virtual bool isReadOnlyProperty(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            // A property without a setter counts as read-only.
            return !pi.CanWrite;
        }

        public virtual bool getBrowsableAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "BrowsableAttribute");
            // Properties without the attribute count as browsable.
            return att != null ? ((System.ComponentModel.BrowsableAttribute)att).Browsable : true;
        }

        public virtual string getZenlelixVarAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "zenlelixVarAttribute");
            return att != null ? ((zenlelixVarAttribute)att).csivar : null;
        }

        public virtual int getRefTypeAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "RefKeyAttribute");
            // 0 and an empty string are returned when the property has no reference attribute.
            return att != null ? ((RefKeyAttribute)att).refType : 0;
        }

        public virtual string getRefValueAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "RefKeyAttribute");
            return att != null ? ((RefKeyAttribute)att).refValue : "";
        }

        public virtual int getRefTypeAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (object.Equals(pi, null))
                return 0;
            Attribute att = findAttribute(pi, "RefKeyAttribute");
            return att != null ? ((RefKeyAttribute)att).refType : 0;
        }

        public virtual zenlelixRefreshMode getRefreshAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            // A missing property or attribute yields a refresh mode with all three flags false.
            if (object.Equals(pi, null))
                return new zenlelixRefreshMode(false, false, false);
            Attribute att = findAttribute(pi, "RefreshAttribute");
            return att != null ? ((RefreshAttribute)att).mode : new zenlelixRefreshMode(false, false, false);
        }

        public virtual string getRefValueAttribute(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (object.Equals(pi, null))
                return "";
            Attribute att = findAttribute(pi, "RefKeyAttribute");
            return att != null ? ((RefKeyAttribute)att).refValue : "";
        }

        public virtual int getPropPositionAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "PositionAttribute");
            // -1 means no position is declared for the property grid.
            return att != null ? ((PositionAttribute)att).prop_pos : -1;
        }

        public virtual int getListPositionAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "PositionAttribute");
            return att != null ? ((PositionAttribute)att).list_pos : -1;
        }

        public virtual int getListModifyPositionAttribute(int propertyIndex)
        {
            PropertyInfo pi = GetType().GetProperties()[propertyIndex - 1];
            Attribute att = findAttribute(pi, "PositionAttribute");
            return att != null ? ((PositionAttribute)att).modlist_pos : -1;
        }

        public virtual int getDec(string propertyName)
        {
            PropertyInfo pi = GetType().GetProperty(propertyName);
            if (object.Equals(pi, null))
                return 2;
            Attribute att = findAttribute(pi, "DecimalAttribute");
            // Two decimals is the default for unknown properties or ones without DecimalAttribute.
            return att != null ? ((DecimalAttribute)att).dec : 2;
        }

        [Browsable(false)]
        public string defaultTipologia
        {
            // Hidden from the grid and stored in the defaultTipologia column; getDefaultClass
            // reads it.
            get { return getVarS("defaultTipologia"); }
            set { setVar("defaultTipologia", value); }
        }

        [Description("ID")]
        [Category("A) Generale")]
        [Browsable(false)]
        public int ID
        {
            get
            {
                // Returns 0 whenever the own row field is null, even for an indexed object whose
                // data sits in a component row, so getLink, removeFromDraw and the string setVar's
                // database write see 0 in that case.
                if (object.Equals(row, null))
                    return 0;
                object value = getVar("ID");
                if (!object.Equals(value, null))
                {
                    Type valueType = value.GetType();
                    if (!object.Equals(valueType, null) && valueType.Name == "DBNull")
                        setVar("ID", index);
                }
                // The ID is read back as an integer, so text that does not parse as one gives 0.
                return getVarI("ID");
            }
            set { setVar("ID", value); }
        }

        [Browsable(false)]
        public int Pos
        {
            get { return getVarI("Pos"); }
            set { setVar("Pos", value); }
        }

        [Browsable(false)]
        public bool UpdateDraw
        {
            get { return getVarB("UpdateDraw"); }
            set { setVar("UpdateDraw", value); }
        }

        [Browsable(false)]
        public string parent
        {
            // Read-only here; copyFrom writes it through setVar, and a value containing a dot is
            // treated by getParent as a link.
            get { return getVarS("parent"); }
        }

        [Browsable(false)]
        public bool selected
        {
            // Read-only here; "0", empty or unparsable text all read as false.
            get { return getVarB("selected"); }
        }

        [Browsable(false)]
        public string Link
        {
            get { return getVarS("Link"); }
            set { setVar("Link", value); }
        }

        [Browsable(false)]
        public string iCalc
        {
            get { return getVarS("iCalc"); }
            set { setVar("iCalc", value); }
        }
        #endregion

        #region Coordinate e range
        public virtual point3D[] loadCoords(int drawmode)
        {
            return null;
        }

        public virtual void saveCoords(int drawmode, point3D[] coords)
        {
        }

        public virtual point3D[] loadCoords(string varname)
        {
            return null;
        }

        /// <summary>
        /// legge le coordinate dividendo x e y per la scala
        /// </summary>
        public virtual point3D[] loadCoords(string varname, double scale)
        {
            // A scale of 1 returns the points untouched; otherwise x and y of every point are
            // divided in place and z is left alone, so (10, 4, 3) with scale 2 becomes (5, 2, 3).
            if (scale == 1)
                return loadCoords(varname);
            point3D[] coords = loadCoords(varname);
            // The base loadCoords(varname) returns null, so without an override this path returns
            // null too.
            if (object.Equals(coords, null))
                return null;
            foreach (point3D pt in coords)
            {
                pt.x = pt.x / scale;
                pt.y = pt.y / scale;
            }
            return coords;
        }

        public virtual void saveCoords(string varname, point3D[] coords)
        {
        }

        public bool checkRange(string propertyName, object value)
        {
            // Detached objects (index 0) skip every range check.
            if (index == 0)
                return true;
            string range = getRangeAttribute(propertyName);
            // The value must be a boxed double; any other boxed type makes the unboxing cast
            // throw.
            if (!object.Equals(range, null) && !range.Equals(""))
                return zenlelixRange.inRange(range, (double)value);
            return true;
        }

        public bool checkRange(string propertyName, double value)
        {
            if (index == 0)
                return true;
            string range = getRangeAttribute(propertyName);
            if (!object.Equals(range, null) && !range.Equals(""))
                return zenlelixRange.inRange(range, value);
            return true;
        }

        public bool checkRange(string propertyName, double value, string range)
        {
            if (index == 0)
                return true;
            // The range text is supplied by the caller, as setVar does with propertiesLimits,
            // instead of being read from the attribute.
            if (range != null && !range.Equals(""))
                return zenlelixRange.inRange(range, value);
            return true;
        }

        public bool checkRange(string propertyName, int value)
        {
            if (index == 0)
                return true;
            string range = getRangeAttribute(propertyName);
            if (!object.Equals(range, null) && !range.Equals(""))
                return zenlelixRange.inRange(range, value);
            return true;
        }

        public void showRange(string propertyName)
        {
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            // The message names the range from the attribute and is tagged with
            // "objectName.propertyName".
            ac.ShowMessage("Range non valido: " + getRangeAttribute(propertyName), objectName() + "." + propertyName);
        }

        public void showRange(string propertyName, string range)
        {
            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.ShowMessage("Range non valido: " + range, objectName() + "." + propertyName);
        }

        /// <summary>
        /// restituisce il valore, impostando quello di default se non assegnato
        /// </summary>
        public string getCheckString(string varname, string defaultvalue)
        {
            // Because && binds tighter than ||, an empty value is always replaced, while "0" is
            // replaced only when a default is given; for example an empty value with default "A"
            // stores and returns "A".
            string value = getVarS(varname);
            if (value.Equals("") || value.Equals("0") && !object.Equals(defaultvalue, null))
            {
                value = defaultvalue;
                // Synchronization is suspended around the write and re-enabled afterwards.
                syncronize(false);
                setVar(varname, value);
                syncronize(true);
            }
            return value;
        }

        public string getCheckString(string varname, string[] defaultListvalue)
        {
            // Uses the first list entry as the default; a null or empty list returns "(non
            // assegnato)" without touching the stored value.
            if (defaultListvalue != null && defaultListvalue.Length != 0)
                return getCheckString(varname, defaultListvalue[0]);
            else
                return "(non assegnato)";
        }

        public double getCheckDouble(string varname, double defaultvalue)
        {
            string value = getVarS(varname);
            // "0" or empty triggers the default through the double overload, so range limits
            // apply; the final read returns whatever was actually stored.
            if (value.Equals("") || value.Equals("0"))
            {
                syncronize(false);
                setVar(varname, defaultvalue);
                syncronize(true);
            }
            return getVarD(varname);
        }

        public int getCheckInt(string varname, int defaultvalue)
        {
            string value = getVarS(varname);
            if (value.Equals("") || value.Equals("0"))
            {
                syncronize(false);
                // The integer default is stored as text through the string overload.
                setVar(varname, defaultvalue);
                syncronize(true);
            }
            return getVarI(varname);
        }

        public virtual zenlelixCheck canRemove()
        {
            // Removal is allowed by default.
            return zenlelixCheck.getTrue();
        }
        #endregion

        #region Importazione ed esportazione
        public virtual string getFilterImportData(int mode)
        {
            // Plain text point files are always offered; Shapefile and Excel are added only when
            // both the action flag and the component capability allow them for this type, and
            // LandXML depends on the component capability alone.
            string filterText = "Punti (Nome;X;Y;Z)|*.csv;*.dat;*.txt";
            if (zenlelixActionCommand.CheckFlag(component, this, "Importazione da GIS", false) && component.CanImportShapefile(zenlelixType()))
                filterText += "|Shapefile|*.shp";
            if (zenlelixActionCommand.CheckFlag(component, this, "Importazione in EXCEL", false) && component.CanImportExcel(zenlelixType()))
                filterText += "|Excel|*.xls*";
            if (component.CanImportLandXML(zenlelixType()))
                filterText += "|LandXML|*.landxml";
            return filterText;
        }

        public virtual string getDefaultImportDataFolder(int mode)
        {
            return "";
        }

        public virtual string getFilterExportData(int mode)
        {
            // Same pattern as the import filter, without LandXML.
            string filterText = "File di testo|*.csv;*.dat;*.txt";
            if (zenlelixActionCommand.CheckFlag(component, this, "Esportazione verso GIS", false) && component.CanExportShapefile(zenlelixType()))
                filterText += "|Shapefile|*.shp";
            if (zenlelixActionCommand.CheckFlag(component, this, "Esportazione in EXCEL", false) && component.CanExportExcel(zenlelixType()))
                filterText += "|Excel|*.xls*";
            return filterText;
        }

        public virtual bool canLoadExternalData(int mode)
        {
            return false;
        }

        public virtual bool canSaveExternalData(int mode)
        {
            return false;
        }

        public virtual void postLoadExternalData(string filename)
        {
        }

        public virtual bool loadExternalData(string filename)
        {
            zenlelixConvert converter = null;
            string ext = Path.GetExtension(filename);
            // The converter is chosen by substring of the extension, so ".xlsx" and ".xls" both
            // use the Excel converter and any unknown extension falls back to text.
            if (ext.Contains("shp"))
                converter = new zenlelixConvertShp(component);
            else if (ext.Contains("xls"))
                converter = new zenlelixConvertXls(component);
            else if (ext.Contains("landxml"))
                converter = new zenlelixConvertLandXML(component);
            else
                converter = new zenlelixConvertTxt(component);
            try
            {
                // postLoadExternalData runs after every import that does not throw, whatever it
                // returned; any exception, from the converter or the hook, yields false.
                bool result = converter.Import(zenlelixType(), filename);
                postLoadExternalData(filename);
                return result;
            }
            catch
            {
                return false;
            }
        }

        public virtual bool saveExternalData(string filename, string filter)
        {
            zenlelixConvert converter = null;
            string ext = Path.GetExtension(filename);
            if (ext.Contains("shp"))
                converter = new zenlelixConvertShp(component);
            else if (ext.Contains("xls"))
                converter = new zenlelixConvertXls(component);
            else
                converter = new zenlelixConvertTxt(component);
            try
            {
                // Export failures caught as exceptions are reported as false.
                return converter.Export(zenlelixType(), filename);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// restituisce le proprietà marcate per json
        /// </summary>
        public virtual string toJson()
        {
            // Builds the JSON text by hand: "ObjectName" first, then each property with an active
            // JsonAttribute on its own line, preceded by a comma.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");
            sb.Append("\"ObjectName\":\"" + objectName() + "\"");
            int count = getNProperties();
            for (int i = 1; i <= count; i++)
            {
                if (!getJsonAttribute(i))
                    continue;
                string name = getPropertyName(i);
                string value = getPropertyValue(i);
                Type propType = getPropertyType(i);
                sb.AppendLine(",");
                // Double and any type whose name starts with "Int" are written as bare numbers
                // from getPropertyValue text; point3D[] values are rebuilt from the stored string
                // and written as an array with up to two decimals; everything else is written as a
                // quoted string.
                if (propType.Name.Equals("Double") || propType.Name.StartsWith("Int"))
                    sb.Append("\"" + name + "\":" + value);
                else if (propType.Name.Equals("point3D[]"))
                {
                    sb.Append("\"" + name + "\": ");
                    sb.Append(point3D.ToJsonArray(point3D.makeArray(getVarS(name)), "0.##"));
                }
                else
                    sb.Append("\"" + name + "\":\"" + value + "\"");
            }
            // Child objects are appended by the overridable hook before the closing brace; the
            // base returns the builder unchanged.
            sb = childrenToJson(sb);
            sb.AppendLine("\r\n}");
            return sb.ToString();
        }

        public virtual void createXMLNode(XmlDocument doc, XmlNode node)
        {
            // Ensures the own row exists and serialises that row, so an indexed object without one
            // exports a newly defaulted detached row.
            createDataRow();
            if (row == null)
                return;
            for (int i = 1; i <= row.ItemArray.Length; i++)
            {
                // Each column becomes one element named by its caption, with the value as inner
                // text.
                XmlNode child = doc.CreateElement(row.Table.Columns[i - 1].Caption);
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

        public virtual void readXMLNode(XmlDocument doc, XmlNode node)
        {
            // The row is created and defaults applied before reading, so elements missing from the
            // XML keep their default values.
            createDataRow();
            setDefault();
            if (node == null)
                return;
            foreach (XmlNode child in node.ChildNodes)
            {
                try
                {
                    // Elements whose names are not declared properties are skipped, and a value
                    // that fails to convert is ignored for that element only.
                    Type propType = getPropertyType(child.Name);
                    if (propType == null)
                        continue;
                    // Doubles and strings go through the set-and-return helpers, which do not mark
                    // the table modified, while dates use the overload with tracking enabled.
                    if (propType.Name.Equals("Double"))
                        setVarD(child.Name, Convert.ToDouble(child.InnerText));
                    else if (propType.Name.Equals("DateTime"))
                        setVar(child.Name, DateTime.Parse(child.InnerText), false);
                    else
                        setVarS(child.Name, child.InnerText);
                }
                catch (Exception)
                {
                }
            }
        }

        public virtual void exportHTMLDataEdit(StreamWriter sw, string format)
        {
        }

        public virtual void exportHTMLDataList(StreamWriter sw, string format)
        {
        }

        public virtual void exportModel(XmlWriter writer, string format)
        {
        }

        public virtual void setImportProperty(string key, string value)
        {
            try
            {
                // Any error while storing the imported value is swallowed, leaving the previous
                // value.
                setVar(key, value);
            }
            catch
            {
            }
        }

        public virtual StringBuilder childrenToJson(StringBuilder strJson)
        {
            return strJson;
        }

        public double ToDouble(string valueS)
        {
            // Parses with the component's culture by temporarily switching the thread culture, as
            // getVarD does.
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = component.zenlelixCulture;
            double value = Convert.ToDouble(valueS);
            Thread.CurrentThread.CurrentCulture = oldCulture;
            return value;
        }
        #endregion

        #region Grafici, copia e calcolo
        public virtual string[] getChartList()
        {
            return null;
        }

        public virtual zenlelixChartData getChartData(zenlelixChartMode mode)
        {
            return null;
        }

        public virtual void copyChildrenFrom(zenlelixObject zenlelixObj)
        {
        }

        /// <summary>
        /// crea una copia non indicizzata dell'oggetto
        /// </summary>
        public zenlelixObject clone()
        {
            // The copy is a new object of the same type from the component, with a fresh row and
            // defaults, filled through copyFrom and forced to index 0 so it works only on its own
            // row.
            zenlelixObject copy = component.getObject(zenlelixType(), 0);
            copy.createDataRow(true);
            copy.setDefault();
            copy.copyFrom(this);
            copy.index = 0;
            return copy;
        }

        public virtual int copyElements(zenlelixObject dest, int ot_type)
        {
            return 0;
        }

        public virtual bool copyContainer(zenlelixObject dest)
        {
            return false;
        }

        public virtual void copyFormat(zenlelixObject dest, string options)
        {
            // Format is copied only between objects of the same type; otherwise dest is left
            // untouched.
            if (dest.zenlelixType() != zenlelixType())
                return;
            dest.copyFrom(this);
        }

        public virtual double calc(object sender, string varname, double value)
        {
            // Returns the value unchanged by default.
            return value;
        }

        public virtual bool recalc(string name)
        {
            return false;
        }

        public virtual void forcesUpdate()
        {
        }

        public bool isSubClassOf(string sot_type)
        {
            // Type.GetType must resolve the name, otherwise it returns null and IsSubclassOf
            // throws.
            return GetType().IsSubclassOf(Type.GetType(sot_type));
        }

        public virtual zenlelixObject selectObject(string var, double value)
        {
            return null;
        }

        public virtual zenlelixObject selectLastObject()
        {
            return null;
        }

        public virtual double selectValueObjectByName(string criteria, string name)
        {
            return 0;
        }

        public virtual string find(object sender, string varname, string value)
        {
            return value;
        }

        public virtual zenlelixTipologia findTipologia(string searchText)
        {
            return null;
        }

        public virtual int CompareTo(object obj)
        {
            // The base reports every object as ordering before any other.
            return -1;
        }

        public bool isEqual(zenlelixObject obj)
        {
            // Two objects are equal when type and ID match, regardless of whether they are the
            // same instance.
            return zenlelixType() == obj.zenlelixType() && ID == obj.ID;
        }
        #endregion

        #region Wizard
        /// <summary>
        /// restituisce il risultato corrente del wizard
        /// </summary>
        /// <returns></returns>
        public virtual object getWizardData()
        {
            return null;
        }
        /// <summary>
        /// imposta un risultato del wizard
        /// </summary>
        public virtual void setWizardData(object data)
        {
        }

		#endregion

		#region Collezione oggetti
		/// <summary>
		/// restituisce l'oggetto successivo nel wizard
		/// </summary>
		virtual public zenlelixObject getNext()
		{
			// Positions are 1-based; with 3 objects, index 3 has no next, and a detached object
			// (index 0) gets the first object.
			if (this.index < component.getDataCount(this.zenlelixType()))
				return component.getObject(this.zenlelixType(), this.index + 1);
			else
				return null;
		}
		/// <summary>
		/// restituisce l'oggetto precedente nel wizard
		/// </summary>
		virtual public zenlelixObject getPrevious()
		{
			// Index 1 and a detached object both have no previous object.
			if (this.index > 1)
				return component.getObject(this.zenlelixType(), this.index - 1);
			else
				return null;
		}
		/// <summary>
		/// restituisce il primo oggetto nel wizard
		/// </summary>
		virtual public zenlelixObject getFirst()
		{
			if (component.getDataCount(this.zenlelixType()) > 0)
				return component.getObject(this.zenlelixType(), 1);
			else
				return null;
		}
		/// <summary>
		/// restituisce l'ultimo oggetto nel wizard
		/// </summary>
		virtual public zenlelixObject getLast()
		{
			// The last object sits at the position equal to the row count.
			int count = component.getDataCount(this.zenlelixType());
			if (count > 0)
				return component.getObject(this.zenlelixType(), count);
			else
				return null;
		}

        /// <summary>
        /// restituisce la lista per la combo
        /// </summary>
        /// <param name="parentObj">oggetto parent</param>
        /// <param name="className">categoria correntemente selezionata</param>
        /// <param name="bArchivio">se vero, leggere dall'archivio</param>
        /// <returns></returns>
        virtual public object[] getObjects(object parentObj, string className, bool bArchivio)
        {
            // parentObj must be a zenlelixObject. The category filter is a prefix LIKE match, with
            // quotes doubled.
            zenlelixComponent c=((zenlelixObject)parentObj).component;
            // When bArchivio is false the lists come from this component; when true they come from
            // the component's cmpTipologie archive, and a missing archive returns null.
            object[] objs;
            if (!bArchivio)
            {
                if (!object.Equals(className, null) && !className.Equals(""))
                {
                    // For example className "l'acqua" gives the expression Categoria Like
                    // 'l''acqua%'; an empty or null className returns every object of the type.
                    objs = c.getObjectsFS(this.zenlelixType(), "Categoria Like '" + className.Replace("'", "''") + "%'", "");
                    return objs;
                }
                else
                {
                    objs = c.getObjects(this.zenlelixType());
                    return objs;
                }
            }
            else
            {
                if (!object.Equals(c.cmpTipologie, null))
                {
                    if (!object.Equals(className, null) && !className.Equals(""))
                    {
                        objs = c.cmpTipologie.getObjectsFS(this.zenlelixType(), "Categoria Like '" + className.Replace("'", "''") + "%'", "");
                        return objs;
                    }
                    else
                    {
                        objs = c.cmpTipologie.getObjects(this.zenlelixType());
                        return objs;
                    }
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// restituisce la lista delle classi
        /// </summary>
        /// <param name="parentObj">oggetto parent</param>
        /// <param name="bArchivio">se vero, leggere dall'archivio</param>
        /// <returns></returns>
        virtual public object[] getClassObjects(object parentObj, bool bArchivio)
        {
            // Null means no class list is offered.
            return null;
        }

		/// <summary>
		/// restituisce il valore di tipologia
		/// </summary>
		virtual public string getDefaultTipologia()
		{
			// Empty means no default tipologia is declared.
			return "";
		}
		/// <summary>
		/// restituisce la categoria di default
		/// </summary>
		virtual public object getDefaultClass(string tipo)
		{
            // The stored defaultTipologia wins unless it is empty or "0", the text getVar leaves
            // in empty columns; otherwise the type's default category is returned. tipo is
            // ignored.
            if (!this.defaultTipologia.Equals("") && !this.defaultTipologia.Equals("0"))
                return (object)this.defaultTipologia;
            else
                return component.getTypeObject(this.zenlelixType()).defaultCategoriaTipologia;
        }
		virtual public object getCurrentClass(string tipo)
		{
            // Only the "Tipologia" request is answered; any other name returns null.
            if (!tipo.Equals("Tipologia"))
                return null;
            zenlelixTipologia tipologia=null;
            // Objects that are not zenlelixProduct fail the cast and fall back to the type's
            // default tipologia.
            try { 
                tipologia = ((zenlelixProduct)this).getTipologia();
            }
                catch {
                tipologia = component.getDefaultTipologia(this.zenlelixType());
            }
            // Returns the category of the resolved tipologia, or null when none was found.
            if (!object.Equals(tipologia,null))
                return tipologia.Categoria;
            else
                return tipologia;
        }

        /// <summary>
        /// vero se è archivio
        /// </summary>
        public bool isArchivio()
        {
            // Asks the component with the fixed key "tipologie".
            return this.component.isArchivio("tipologie");
        }
		#endregion

		#region Oggetto singolo
		/// <summary>
		/// restituisce la stringa che identifica la variante
		/// </summary>
		virtual public string instanceName()
		{
			// The variant name is the ID text, "0" when the own row is missing.
			return this.ID.ToString();
		}

		public int getID()
		{
			// Goes through the ID property, which gives 0 without an own row; getObjID below reads
			// the column through getVar and therefore also works for indexed objects.
			return ID;
		}

        public int getObjID()
        {
            return getVarI("ID");
        }
		#endregion

        #region Gestione Tipo Oggetti

        virtual public void initStatic()
        {
        }
        /// <summary>
        /// vero se l'oggetto è disabilitato
        /// </summary>
        public virtual bool isDisabilitato()
        {
            return false;
        }
        public zenlelixSwapData getSwap()
        {
            return swap;
        }
        /// <summary>
        /// Resolution order: a link-style parent value containing a dot, then no parent for the
        /// null area type, then the relation rule, where "$" introduces a fixed ID and otherwise
        /// parent column relation[1] must equal this object's relation[0] value; with no relation
        /// the result is null.
        /// </summary>
        public virtual zenlelixObject getParent()
        {
            zenlelixObject zenlelixObj = null;
            if (!object.Equals(this.parent, null) && Enumerable.Contains(parent, '.')) //"Header.1"
            {
                return zenlelixObjectLink.getZenlelixObject(component, parent);
            }
            else if (this.zenlelixParent() == (int)fieldsAreas.nullArea)
                return null;
            else if (!object.Equals(this.zenlelixParentRelation(), null))
            {
                if (this.zenlelixParentRelation()[0].StartsWith("$"))
                {
                    string id = this.zenlelixParentRelation()[0].Substring(1);
                    zenlelixObj = component.getObject(this.zenlelixParent(), id, this.zenlelixParentRelation()[1]);
                    return zenlelixObj;
                }
                else
                {
                    zenlelixObj = component.getObject(this.zenlelixParent(), this.zenlelixParentRelation()[1], this.getVarS(this.zenlelixParentRelation()[0]));
                    return zenlelixObj;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// restituisce la bounding box dell'oggetto
        /// </summary>
        /// <returns></returns>
        virtual public double[] getBounds(zenlelixDrawMode mode)
        {
            return null;
        }
        /// <summary>
        /// restituisce il link dell'oggetto
        /// </summary>
        /// <returns></returns>
		public string getLink()
		{
			// Link text "type.ID", for example "12.7", in the dotted form that getParent and
			// getRif resolve as a parent link.
			return this.zenlelixType().ToString() + "." + this.ID.ToString();
		}

        public string getLink(char ch)
		{
			// Same as getLink with a caller-chosen separator, for example '|' gives "12|7".
			return this.zenlelixType().ToString() + ch.ToString() + this.ID.ToString();
		}

        /// <summary>
        /// restituisce il link dell'oggetto
        /// </summary>
        /// <returns></returns>
        public virtual string getLinkName()
        {
            // Defaults to the association name, objectName.getName.
            return getAssociationName();
        }

        /// <summary>
        /// inizializzazione oggetti per la lista log
        /// </summary>
        virtual public void initResult()
        {
            
        }

        virtual public bool isAlternativeNew()
        {
            return false;
        }
        /// <summary>
        /// restituisce la descrizione della proprietà
        /// </summary>
        /// <param name="propname"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public virtual string getPropertyDescription(string propname, string description)
        {
            // The base returns the description unchanged; GetProperties uses this hook for
            // WDescriptionAttribute texts.
            return description;
        }
        /// <summary>
        /// restituisce i valori possibili dalla proprietà keylist
        /// </summary>
        /// <param name="propname"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public virtual string[] getList(string keylist)
		{
			// Null means no values are offered for the key list.
			return null;
        }

        /// <summary>
        /// rinfrescamento oggetti a video
        /// </summary>
        virtual public void refresh()
        {

            foreach (IEdsView view in this.component.views)
            {
                // Only list views showing this object's type are refreshed; CAD views are handled
                // by redraw.
                if (view.getTypeView() == (int)zenlelixFormView.list && view.getObjType() == this.zenlelixType())
                {
                    view.RefreshView();
                }
            }
        }

        public void setCurrent()
        {
            // Records this object's index as the current one for its type; a detached object
            // records 0.
            this.component.setCurrentObject(this.zenlelixType(), this.index);
        }

        public int getCurrent()
        {
            // Reads the current index for this type from the component, not from the current
            // field.
            return this.component.getCurrentObject(this.zenlelixType());
        }

        /// <summary>
        /// restituisce la stringa di insert
        /// </summary>
        /// <returns></returns>
        public virtual string getInsertString()
        {
            return "";
        }

        /// <summary>
        /// esegue le operazione di setdata
        /// </summary>
        /// <returns></returns>
        public virtual bool setData(string[] parameters)
        {
            return false;
        }

        /// <summary>
        /// restituisce la stringa selezionate di tipo checkstring
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public string getComboList(string varname, string[] list) 
        {
			// Same rule as getVarS2: the stored value if listed, otherwise the first item; an
			// empty list throws.
			string oldvalue=getVarS(varname);
			foreach (string item in list)
				if (item==oldvalue)
                    return oldvalue;
            return list[0];
        }
        /// <summary>
        /// restituisce la stringa selezionate di tipo checkstring
        /// </summary>
        /// <param name="varname"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public void setComboList(string varname, string[] list, string value)
        {
			// Stores the value only when it matches a list item; otherwise nothing changes.
			foreach (string item in list)
				if (item==value)
                    setVar(varname,item);
        }
        /// <summary>
        /// restituisce il valore che indica se è abilitato alla creazione di archivi
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual int getArchivioMode(string key)
        {
            // 0 is the default archive mode for every key.
            return 0;
        }
        #endregion

        #endregion

        /// <summary>
        /// restituisce l'oggetto delle opzioni di visualizzazione
        /// </summary>
        /// <returns></returns>
        public virtual object getViewOptionObject(IEdsView view)
        {
            return null;
        }

        /// <summary>
        /// vero se la tipologia va visualizzata in esplora archivi
        /// </summary>
        public virtual bool showTipologia()
        {
            // Returning false here makes GetProperties hide the Tipologia property.
            return true;
        }

        public virtual bool modifyModelOnInsert()
        {
            return true;
        }
        public virtual bool modifyModelOnRemove()
        {
            return true;
        }

        /// <summary>
        /// restituisce i parametri configurabili
        /// </summary>
        /// <returns></returns>
        public virtual zenlelixParameter.ParametersList getParameters()
        {
            return null;
        }
        /// <summary>
        /// lista dei modi del disegno per la vista corrente dell'oggetto
        /// </summary>
        public virtual List<string> getViewMode(int drawmode)
        {
            return null;
        }

        /// <summary>
        /// restituisce l'oggetto in base al nome
        /// </summary>
        public virtual object getObjectByName(string varname, string name)
        {
            // By default the name itself is returned in place of an object.
            return name;
        }

        /// <summary>
        /// vero se l'oggetto ammette il figlio corrente
        /// </summary>
        public virtual bool isInsertChildren(int drawmode)
        {
            // Children can be inserted only in the plan draw mode unless a subclass overrides
            // this.
            return (drawmode == (int)zenlelixDrawModeType.pianta);
        }

        /// <summary>
        /// vero se l'oggetto è contenuto in un contenitore
        /// </summary>
        public virtual bool isInContainer(zenlelixObject obj)
        {
            // The base never reports an object as being inside a container.
            return false;
        }
    }
}
