/*
 * Describes the file information record of data type 304, which reports itself as single. Besides
 * read-only name fields and an editable author, it holds a mode and an optional path to a separate
 * archive file for each of three archives (anagrafica, tipologie, prezzi). Each mode is chosen
 * from "interno", "condiviso" and "misto", and there is also an optional shared territorio model
 * path. component.app.getModeArchivio, called with the model extension, reports whether each
 * archive applies. A result of -1 hides its settings in getHideProperties and makes the matching
 * isX method false. The chosen modes feed the isXExternal methods and the numeric code from
 * getDbmMode.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    public class zenlelixFileInfo : zenlelixObject
    {
        /// <summary>
        /// Uses the base constructor without an index.
        /// </summary>
        public zenlelixFileInfo(zenlelixComponent component) : base(component) { }
        public zenlelixFileInfo(zenlelixComponent component,int index) : base(component,index) { }

        private const string catGenerale = "A) Generale";
        private const string catAnagrafica = "B) Archivio anagrafica";
        private const string catTipologie = "C) Archivio tipologie";
        private const string catPrezzi = "D) Archivio prezzi";
        private const string catTerritorio = "E) Territorio";
            
        #region names
        public override string objectName()
        {
            return "File";
        }
        public override string objectListName()
        {
            return "Files";
        }
        public override int zenlelixType()
        {
            return 304;
        }
        #endregion

        #region defaults
        public override bool isSingle()
        {
            return true;
        }
        #endregion
            
        #region proprietà
        /// <summary>
        /// dominio, appName and appVersion have getters only, so the grid shows them read-only and
        /// they cannot be assigned through these properties.
        /// </summary>
        [DisplayName("Tipo di modello")]
        [Category(catGenerale)]
        [Description("Dominio di appartenenza")]
        public string dominio
        {
            get
            {
                return getVarS("dominio");
            }
        }
        [DisplayName("Nome applicazione")]
        [Category(catGenerale)]
        [Description("Nome dell'applicazione")]
        public string appName
        {
            get
            {
                return getVarS("appName");
            }
        }
        [DisplayName("Versione documento")]
        [Category(catGenerale)]
        [Description("Versione documento")]
        public string appVersion
        {
            get
            {
                return getVarS("appVersion");
            }
        }
        [DisplayName("Autore del documento")]
        [Category(catGenerale)]
        [Description("Autore del file")]
        public string autore
        {
            get
            {
                return getVarS("autore");
            }
            set
            {
                setVar("autore", value);
            }            
        }

        /// <summary>
        /// Shared by the three mode properties; its first entry, "interno", is the fallback each of
        /// their getters passes to getCheckString.
        /// </summary>
        private static string[] _ListofModoArchivio = { "interno", "condiviso", "misto" };
        [DisplayName("Modalità")]
        [Category(catAnagrafica)]
        [Description("tipo di archivio anagrafica")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string tipoanagrafica
        {
            set
            {
                setVar("tipoanagrafica", value);
            }
            get
            {
                return getCheckString("tipoanagrafica",_ListofModoArchivio[0]);
            }
        }
        [Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Usa archivio")]
        [Category(catAnagrafica)]
        [Description("Se è valorizzato usa un archivio anagrafica differente dal default")]
        public string anagrafica
        {
            set
            {
                setVar("anagrafica", value);
            }
            get
            {
                return getVarS("anagrafica");
            }
        }

        [DisplayName("Modalità")]
        [Category(catTipologie)]
        [Description("tipo di archivio tipologie")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string tipotipologie
        {
            set
            {
                setVar("tipotipologie", value);
            }
            get
            {
                return getCheckString("tipotipologie", _ListofModoArchivio[0]);
            }
        }
        [Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Archivio tipologie")]
        [Category(catTipologie)]
        [Description("Se è valorizzato usa un archivio tipologie differente dal default")]
        public string tipologie
        {
            set
            {
                setVar("tipologie", value);
            }
            get
            {
                return getVarS("tipologie");
            }
        }
        [DisplayName("Modalità")]
        [Category(catPrezzi)]
        [Description("tipo di archivio prezzi")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string tipoprezzi
        {
            set
            {
                setVar("tipoprezzi", value);
            }
            get
            {
                return getCheckString("tipoprezzi", _ListofModoArchivio[0]);
            }
        }
        [Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Archivio prezzi")]
        [Category(catPrezzi)]
        [Description("Se è valorizzato usa un archivio prezzi differente dal default")]
        public string prezzi
        {
            set
            {
                setVar("prezzi", value);
            }
            get
            {
                return getVarS("prezzi");
            }
        }
        [Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Territorio")]
        [Category(catTerritorio)]
        [Description("Eventuale utilizzo di un modello di territorio condiviso")]
        public string territorio
        {
            set
            {
                setVar("territorio", value);
            }
            get
            {
                return getVarS("territorio");
            }
        }

        /// <summary>
        /// Offers the three archive modes as an exclusive drop-down for each of the three mode
        /// properties, and nothing for other properties.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("tipoanagrafica") ||
                    context.PropertyDescriptor.Name.Equals("tipotipologie") ||
                    context.PropertyDescriptor.Name.Equals("tipoprezzi")) return new TypeConverter.StandardValuesCollection(zenlelixFileInfo._ListofModoArchivio);
                return null;
            }
        }

        /// <summary>
        /// Builds the names of grid properties to hide; without component.app the array is empty
        /// and everything is shown. An archive whose getModeArchivio returns -1 hides both its mode
        /// and its path, while mode "interno" hides the path alone. The checks are independent, so
        /// a name can be added twice; for example, "anagrafica" when that archive is unavailable
        /// and its mode is "interno".
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hp = new List<string>();
            string modelExt = component.getModelExt();
            if (component.app != null)
            {
                int modeArchAnag = component.app.getModeArchivio(modelExt, "anagrafica");
                int modeArchTipo = component.app.getModeArchivio(modelExt, "tipologie");
                int modeArchPrezzi = component.app.getModeArchivio(modelExt, "prezzi");
                int modeArchTerritorio = component.app.getModeArchivio(modelExt, "territorio");

                if (modeArchTerritorio == -1) hp.Add("Territorio");

                if (modeArchAnag == -1)
                {
                    hp.AddRange(new string[] { "tipoanagrafica", "anagrafica" });
                }
                if (modeArchTipo == -1)
                {
                    hp.AddRange(new string[] { "tipotipologie", "tipologie" });
                }
                if (modeArchPrezzi == -1)
                {
                    hp.AddRange(new string[] { "tipoprezzi", "prezzi" });
                }
                if (tipoanagrafica.Equals("interno")) hp.Add("anagrafica");
                if (tipotipologie.Equals("interno")) hp.Add("tipologie");
                if (tipoprezzi.Equals("interno")) hp.Add("prezzi");
            }
            return hp.ToArray();
        }
        #endregion

        #region functions
        /// <summary>
        /// These call component.app directly, without the null check in getHideProperties, so app
        /// must be set. Any getModeArchivio result of 0 or above counts as available.
        /// </summary>
        public bool isTipologie()
        {
            return component.app.getModeArchivio(component.getModelExt(), "tipologie")>= 0;
        }
        public bool isAnagrafica()
        {
            return component.app.getModeArchivio(component.getModelExt(), "anagrafica")>= 0;

        }
        public bool isPrezzi()
        {
            return component.app.getModeArchivio(component.getModelExt(), "prezzi")>= 0;
        }

        /// <summary>
        /// An archive counts as external when it is available and its mode is "condiviso" or
        /// "misto"; with mode "interno" the result is false.
        /// </summary>
        public bool isTipologieExternal()
        {
            return isTipologie() && (tipotipologie.Equals("condiviso") || tipotipologie.Equals("misto"));
        }
        public bool isAnagraficaExternal()
        {
            return isAnagrafica() && (tipoanagrafica.Equals("condiviso") || tipoanagrafica.Equals("misto"));
        }
        public bool isPrezziExternal()
        {
            return isPrezzi() && (tipoprezzi.Equals("condiviso") || tipoprezzi.Equals("misto"));
        }
        /// <summary>
        /// Depends only on a non-empty territorio path; getModeArchivio is not consulted.
        /// </summary>
        public bool isTerritorioExternal()
        {
            return !territorio.Equals("");
        }
        #endregion
        
        #region string [open, save]
        /// <summary>
        /// Each filter has the description|pattern form a file dialog expects. The four archive
        /// properties each get their own extension, and any other name falls back to the base
        /// filter.
        /// </summary>
        public override string getOpenDialogFilter(string varname)
        {
            if(varname.Equals("anagrafica")) return "file anagrafica|*.ana";
            if (varname.Equals("tipologie")) return "file tipologie|*.tip";
            if (varname.Equals("prezzi")) return "file prezzi|*.prz";
            if (varname.Equals("territorio")) return "file terrain|*.terrain";
            return base.getOpenDialogFilter(varname);
        }
        #endregion
        
        #region external function and procedure

        /// <summary>
        /// Maps misto to 0, interno to 1 and condiviso to 2. Any other archive name, such as
        /// "territorio", and any unrecognised mode also give 0, the same as misto. For example,
        /// with tipoprezzi "condiviso", getDbmMode("prezzi") returns 2.
        /// </summary>
        public int getDbmMode(string tipoarchivio)
        {
            if (tipoarchivio.Equals("tipologie"))
            {
                if (tipotipologie.Equals("misto")) return 0;
                if (tipotipologie.Equals("interno")) return 1;
                if (tipotipologie.Equals("condiviso")) return 2;
            }
            else if (tipoarchivio.Equals("anagrafica"))
            {
                if (tipoanagrafica.Equals("misto")) return 0;
                if (tipoanagrafica.Equals("interno")) return 1;
                if (tipoanagrafica.Equals("condiviso")) return 2;
            }
            else if (tipoarchivio.Equals("prezzi"))
            {
                if (tipoprezzi.Equals("misto")) return 0;
                if (tipoprezzi.Equals("interno")) return 1;
                if (tipoprezzi.Equals("condiviso")) return 2;
            }
            return 0;
        }
        #endregion
    }
}
