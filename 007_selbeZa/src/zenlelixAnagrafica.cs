/*
 * Defines the record for a person or company as type code 100 of a zenlelix data component. Each
 * instance wraps a data row and reads and writes its fields through getVarS and setVar, grouped in
 * a property grid under general, fiscal, registration, position and contact categories. init loads
 * the shared category list from the type 120 rows, and objStringConverter then offers that list as
 * the only choices for Categoria. The static add and createAnagrafica helpers first make sure the
 * category exists, then return a record with the same Codice or create, default and register a new
 * one. loadExternalData calls add once for each element of an imported XML file. getCommands
 * builds the view and action commands, and ExecuteAction maps the chosen action number back to a
 * command title to open the history, export e-mails or show associated objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Google.Maps;
using Google.Maps.Geocoding;

namespace selbeZa
{
    /// <summary>
    /// Implements IEdsLocation only through Indirizzo and the object link, and supplies no
    /// coordinates.
    /// </summary>
    public class zenlelixAnagrafica : zenlelixObject, IEdsLocation
    {
        /// <summary>
        /// First Codice value setDefault tries when it looks for a free code. The field is public
        /// and static, so changing it moves the starting point for every new record.
        /// </summary>
        public static int initialCode = 1;

        /// <summary>
        /// Category descriptions shared by all instances. Every init call rebuilds it from the type
        /// 120 table, and objStringConverter reads it, so it stays null until some instance has
        /// been initialised.
        /// </summary>
        public static string[] _ListofCategorie = null;
        /// <summary>
        /// Each row holds a referenced object name, an association name and a parent object name,
        /// in that order. ExecuteAction scans it for titles it does not handle itself, and skips
        /// the scan while it is null.
        /// </summary>
        public static string[,] _ListofTipoResources = null;
        /// <summary>
        /// Uses index 0 and does not call init, so iOrdine, iCCIAA and iAlboArt stay null until
        /// init runs and the three registration getters cannot be read before then.
        /// </summary>
        public zenlelixAnagrafica(zenlelixComponent component) : base(component, 0) { }

        public zenlelixAnagrafica(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixAnagrafica(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();

            int size = component.getDataCount(zenlelixType()) + initialCode + 1;
            int success = initialCode;
            // Tries Codice values upward from initialCode until no row of this type has that
            // Codice. With rows coded 1, 2 and 4 and initialCode 1, the loop checks 1 and 2, stops
            // at 3 and assigns "3".
            while (!Object.Equals(component.getZenlelixDataRow(zenlelixType(), "Anagrafica", "Codice", success.ToString()), null))
            {
                success++;
            }
            Codice = success.ToString();
        }

        public override void init()
        {
            base.init();
            // Each InfoIscrizione is bound to this object and to a field name, so its save writes
            // back to the same row field that the matching property getter reads.
            iOrdine = new InfoIscrizione(this, "OrdineProfessionale");
            iCCIAA = new InfoIscrizione(this, "CCIAA");
            iAlboArt = new InfoIscrizione(this, "AlboArtigiani");
            // Ensures there is at least one category row, "(non assegnato)", so the list built
            // below is not empty on a fresh data set.
            if (component.getDataCount(120) == 0)
                zenlelixCategoriaAnagrafica.add(component, "(non assegnato)");
            DataTable dateTable = component.getDataTable(120);
            if (dateTable != null)
            {
                // The array is replaced on every init, so categories added or removed since the
                // last initialisation show up. Row r of the table goes to index r-1, in table
                // order.
                _ListofCategorie = new string[dateTable.Rows.Count];
                if (dateTable != null)
                {
                    for (int row = 1; row <= dateTable.Rows.Count; row++)
                        _ListofCategorie[row - 1] = (string)dateTable.Rows[row - 1]["Descrizione"];
                }
            }
        }

        /*
            ** Metodi overriding zenlelixObject
        */
        public override string objectName()
        {
            return "Anagrafica";
        }

        public override string objectListName()
        {
            return "Anagrafica";
        }

        public override string getName()
        {
            return Codice;
        }

        public override int zenlelixType()
        {
            // Type code the component uses to find this object's rows. The value 100 is also
            // hard-coded in the static lookups below and in
            // zenlelixCategoriaAnagrafica.Anagrafiche, so they must change together.
            return 100;
        }

        public override int zenlelixParent()
        {
            // The parent is type 120, the category objects. zenlelixParentRelation names this
            // object's Categoria and the parent's Descrizione as the fields that link them.
            return 120;
        }
        public override string[] zenlelixParentRelation()
        {
            return new string[] { "Categoria", "Descrizione" };
        }

        // icon
        public override int getIcon(int mode)
        {
            return 1332;
        }


        public override bool canLoadExternalData(int mode)
        {
            // Only import mode 0 accepts external data, which is the XML format that
            // getFilterImportData offers and loadExternalData reads.
            if (mode == 0)
                return true;
            else
                return false;
        }

        public override string ToString()
        {
            // The Nominativo getter also writes the computed name into the row, so calling
            // ToString has that side effect.
            return Nominativo;
        }

        /// <summary>
        /// Turns Categoria into a drop-down in the property grid. The values are exclusive, so only
        /// entries of _ListofCategorie can be picked, and any other property gets no standard
        /// values.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context){ return true; }
            public override StandardValuesCollection GetStandardValues(
                  ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(zenlelixAnagrafica._ListofCategorie);
                else
                    return null;
            }
        }

        public override bool hasExtrasProps()
        {
            return true;
        }

        // in caso di delete di una riga della tabella zenlelixData
        public override int onRemoving()
        {
            // Removes the dependent rows of types 126 and 122 whose ObjLink matches getLink(';')
            // when this row is deleted. Returns the sum of what removeObjects reports for the two
            // types.
            int success = 0;
            success += component.removeObjects(126, "ObjLink", getLink(';'));
            success += component.removeObjects(122, "ObjLink", getLink(';'));
            return success;
        }

        public override string find(object sender, string varname, string value)
        {
            // Only Comune has a lookup. It opens a list editor over type 108 and returns the
            // picked zenlelixComune's Nome, or an empty string when nothing is picked; every other
            // field gets its value back unchanged.
            if (varname.Equals("Comune"))
            {
                zenlelixComune comune = (zenlelixComune)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista comuni", 108, "", true);
                if (!Object.Equals(comune, null))
                    return comune.Nome;
                else
                    return "";
            }
            else
                return value;
        }

        // metodo richiamato prima di salvare un oggetto per verificare se ci sono modifiche da fare
        // se il check non è valido non salva
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // On insert, a Codice already present among type 100 rows is rejected, and an empty
            // Codice is rejected in every mode. The insert test runs first, so an empty code that
            // matches rows with empty codes reports "già utilizzato".
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Codice", Codice) > 0)
                return zenlelixCheck.getFalse("Codice già utilizzato");
            else if (Codice.Equals(""))
                return zenlelixCheck.getFalse("Codice non assegnato");
            else
                return zenlelixCheck.getTrue();
        }

        // copia tutti i dati
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // The cast throws InvalidCastException for any other zenlelixObject type. Codice is
            // copied too, so a row built by createAnagrafica takes the source's code. Tags,
            // Riferimento, Note and the three registrations are not copied.
            zenlelixAnagrafica primarydata = (zenlelixAnagrafica)zenlelixObj;
            Codice = primarydata.Codice;
            Titolo = primarydata.Titolo;
            Nome = primarydata.Nome;
            Cognome = primarydata.Cognome;
            Categoria = primarydata.Categoria;
            RagioneSociale = primarydata.RagioneSociale;
            Titolare = primarydata.Titolare;
            Settore = primarydata.Settore;

            CF = primarydata.CF;
            PIVA = primarydata.PIVA;

            Indirizzo = primarydata.Indirizzo;
            Comune = primarydata.Comune;
            Provincia = primarydata.Provincia;
            CAP = primarydata.CAP;

            Telefono = primarydata.Telefono;
            Fax = primarydata.Fax;
            Email = primarydata.Email;
            SitoWeb = primarydata.SitoWeb;
            pec = primarydata.pec;
        }


        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Keys are command titles, so titles must be unique, because Dictionary.Add throws on
            // a duplicate key. ExecuteAction relies on the same titles through getCommandKey.
            Dictionary<string, zenlelixActionCommand> listOfCmd = new Dictionary<string, zenlelixActionCommand>();

            // Vista 1
            zenlelixActionCommand Cmd = null;
            // Vista 1 and Vista 2 differ only in mode, which checkActionCommand turns into a set
            // of list columns.
            Cmd = new zenlelixActionCommand(component, this);
            Cmd.cmd = 1;
            Cmd.bRO = true;
            Cmd.ot_type = this.zenlelixType();
            Cmd.objID = ID;
            Cmd.mode = 1;
            Cmd.title = "Vista 1";
            Cmd.icon = 452;
            Cmd.bDataListView = true;
            Cmd.bListAction = true;
            Cmd.bNoObjAction = true;
            listOfCmd.Add(Cmd.title, Cmd);

            // Vista 2
            Cmd = new zenlelixActionCommand(component, this);
            Cmd.cmd = 1;
            Cmd.bRO = true;
            Cmd.ot_type = this.zenlelixType();
            Cmd.objID = ID;
            Cmd.mode = 2;
            Cmd.title = "Vista 2";
            Cmd.icon = 452;
            Cmd.bDataListView = true;
            Cmd.bListAction = true;
            Cmd.bNoObjAction = true;
            listOfCmd.Add(Cmd.title, Cmd);

            // Definisci categorie
            Cmd = new zenlelixActionCommand(component, this);
            Cmd.cmd = 1;
            // Opens the category list (type 120) instead of this type, with no object selected.
            Cmd.ot_type = 120;
            Cmd.title = "Definisci categorie";
            Cmd.icon = 1037;
            Cmd.bDataListView = true;
            Cmd.bDataTreeView = false;
            Cmd.bNoObjAction = true;
            Cmd.bListAction = true;
            listOfCmd.Add(Cmd.title, Cmd);

            // Storico and Esporta emails exist only when getExt() returns "ana". Each cmd is the
            // command count before adding plus one, so after the three commands above they get 4
            // and 5.
            if (getExt().Equals("ana"))
            {

                // Storico
                Cmd = new zenlelixActionCommand(component, this);
                Cmd.bSend2obj = true;
                Cmd.cmd = listOfCmd.Count + 1;
                Cmd.title = "Storico";
                Cmd.bDataEditView = true;
                Cmd.bDataListView = true;
                Cmd.icon = 85;
                listOfCmd.Add(Cmd.title, Cmd);


                // Esporta emails
                Cmd = new zenlelixActionCommand(component, this);
                Cmd.bSend2obj = true;
                Cmd.cmd = listOfCmd.Count + 1;
                Cmd.title = "Esporta emails";
                Cmd.bDataEditView = true;
                Cmd.bDataListView = true;
                Cmd.icon = 113;
                listOfCmd.Add(Cmd.title, Cmd);
            }
            return listOfCmd;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommandKey maps the action number back to a title using a fresh getCommands list,
            // so the strings compared here must match the titles built there.
            string title = component.getCommandKey(getCommands(), action);
            if (title.Equals("Storico"))
            {
                // Prepares a default type 126 event already linked to this record as "100;ID". It
                // then switches to a type 126 list and edit view filtered on that ObjLink, e.g.
                // ObjLink='100;42' for ID 42. Returns true even when there is no default object.
                zenlelixEvento rd = (zenlelixEvento)component.getDefaultObject(126);
                if (rd != null)
                {
                    rd.createDataRow(false);
                    rd.setDefault();
                    rd.objLink = zenlelixType() + ";" + ID.ToString();
                    component.setDefaultObject(rd);
                    zenlelixActionCommand ac1 = new zenlelixActionCommand(component, this);
                    ac1.cmd = 1;
                    ac1.ot_type = 126;
                    ac1.filter = "ObjLink='" + zenlelixType() + ";" + ID.ToString() + "'";
                    ac1.title = "Storico";
                    ac1.bDataEditView = true;
                    ac1.bDataListView = true;
                    ac1.icon = 85;
                    component.switchCommand(ac1);
                }
                return true;
            }
            else if(title.Equals("Esporta emails"))
            {
                // The explicit cast throws if sender is some other type. A null sender passes the
                // cast and is then skipped.
                IEdsListView edsView = (IEdsListView)sender;
                if (edsView != null)
                {
                    string[] emails = null;
                    // Collects the email field of the rows that match the view's current filter.
                    // Nothing is written for an empty result; otherwise the same temp file is
                    // overwritten on every export and opened in the document editor.
                    emails = component.fillStringList(emails, zenlelixType(), "email", edsView.getFilter(0), false);
                    if (emails != null && emails.Length > 0)
                    {
                        string filename = component.getTempPath() + "export_emails.txt";
                        File.WriteAllLines(filename, emails);
                        zenlelixActionCommand.ShowDocumentEditor(component, this, filename);
                    }
                }
                return true;
            }
            else
            {
                // Any other title may name the list of an object type associated with this record.
                // Only rows whose third column is "Anagrafica" are used; the first column gives
                // the related type name and the second the association name.
                if (!Object.Equals(_ListofTipoResources, null))
                {
                    for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                    {
                        string parent = _ListofTipoResources[i - 1, 2];
                        if (!parent.Equals(objectName()))
                            continue;

                        string refObjectName = _ListofTipoResources[i - 1, 0];
                        string associationName = _ListofTipoResources[i - 1, 1];
                        int iType = component.getZenlelixTypeByName(refObjectName);
                        // Names the component cannot resolve to a type give 0 and are skipped.
                        if (iType == 0)
                            continue;
                        zenlelixObject obj = component.getObject(iType);
                        if (!Object.Equals(obj, null))
                            if (title.Equals(obj.objectListName()))
                            {
                                // The query pairs "<related object name>.*" with
                                // "Anagrafica.<Codice>", since getName returns Codice. The Link1
                                // values of the matches become the "associazioni" selection shown
                                // in an edit view of the related type.
                                zenlelixObject[] associazioni = component.queryAssociazioni(obj.objectName() + ".*", associationName, objectName() + "." + getName());
                                if (associazioni.Length > 0)
                                {
                                    List<string> ids = component.getSelectionByAssociazioni(associazioni, "Link1");
                                    if (ids.Count > 0)
                                    {
                                        component.addSelection("associazioni", ids);
                                        zenlelixActionCommand.ShowDataEditSelection(component, this, obj.zenlelixType(), "associazioni");
                                    }
                                }
                                // Once a title matches, true is returned even if no association or
                                // id was found, so base.ExecuteAction is not reached.
                                return true;
                            }
                    }
                }
            }
            // Titles not handled above, and all titles while _ListofTipoResources is null, go to
            // the base implementation.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only cmd 1 is adjusted. Mode 0 gets the default column set, modes 1 and 2 match
            // Vista 1 and Vista 2 from getCommands, and any other mode keeps ac.columns as given.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Codice;Nome;Cognome;RagioneSociale;Nominativo;Categoria";
                else if (ac.mode == 1)
                    ac.columns = "Codice;Nominativo;Categoria;Comune;Provincia;CAP;Email;Note";
                else if (ac.mode == 2)
                    ac.columns = "Codice;Nominativo;Categoria;Titolare;Settore;CF;PIVA";
            }
            return ac;
        }
        /*
            ** Metodi riferiti alla classe
        */
        // 1) metodi statici
        public static zenlelixAnagrafica add(zenlelixComponent component, string Categoria, string Codice)
        {
            // Creates the category first if it is missing, so Categoria names an existing type 120
            // row. An existing record with the same Codice is returned as it is, and its category
            // is not changed.
            zenlelixCategoriaAnagrafica.check(component, Categoria);
            zenlelixAnagrafica obj = (zenlelixAnagrafica)component.getObject(100, "Codice", Codice);
            if (Object.Equals(obj, null))
            {
                obj = new zenlelixAnagrafica(component);
                // The row must exist before setDefault writes to it. setDefault picks a free code,
                // which the requested Codice then replaces.
                obj.createDataRow();
                obj.setDefault();
                obj.Codice = Codice;
                obj.Categoria = Categoria;
                component.addNewObject(obj);
            }
            return obj;
        }

        public static zenlelixAnagrafica createAnagrafica(zenlelixComponent component, zenlelixAnagrafica an)
        {
            zenlelixCategoriaAnagrafica.check(component, an.Categoria);
            // Uses the same lookup as add. When a record with an.Codice already exists it is
            // returned, and none of an's other fields are copied onto it.
            zenlelixAnagrafica obj = (zenlelixAnagrafica)component.getObject(100, "Codice", an.Codice);
            if (Object.Equals(obj, null))
            {
                obj = new zenlelixAnagrafica(component);
                obj.createDataRow();
                obj.setDefault();
                obj.copyFrom(an);
                component.addNewObject(obj);
            }
            return obj;
        }

        public static zenlelixAnagrafica getAnagraficaByID(zenlelixComponent component, int ID)
        {
            // Looks first in the component returned by getCmpBase("anagrafica"), then in
            // component.cmpAnagrafica when that is set. Returns null when neither holds the ID.
            zenlelixAnagrafica zenlelixObj = (zenlelixAnagrafica)component.getCmpBase("anagrafica").getObject(100, ID);
            if (Object.Equals(zenlelixObj, null))
            {
                if (!Object.Equals(component.cmpAnagrafica, null))
                    zenlelixObj = (zenlelixAnagrafica)component.cmpAnagrafica.getObject(100, ID);
            }

            return zenlelixObj;
        }

        public static zenlelixAnagrafica getAnagraficaByCodice(zenlelixComponent component, string Codice)
        {
            // An empty string, "0" and the placeholder "(non assegnato)" count as no code and
            // return null without any lookup.
            if (Codice.Equals("") || Codice.Equals("0") || Codice.Equals("(non assegnato)"))
                return null;

            zenlelixAnagrafica zenlelixObj = (zenlelixAnagrafica)component.getCmpBase("anagrafica").getObject(100, "Codice", Codice);
            if (Object.Equals(zenlelixObj, null))
            {
                if (!Object.Equals(component.cmpAnagrafica, null))
                    zenlelixObj = (zenlelixAnagrafica)component.cmpAnagrafica.getObject(100, "Codice", Codice);
            }
            return zenlelixObj;
        }

        public static zenlelixAnagrafica getAnagraficaByNominativo(zenlelixComponent component, string nominativo)
        {
            if (nominativo.Equals("") || nominativo.Equals("0") || nominativo.Equals("(non assegnato)"))
                return null;

            // Matches the stored Nominativo field. That field is written only by the Nominativo
            // getter, so it holds the current name only for records whose getter has been read
            // since their last edit.
            zenlelixAnagrafica zenlelixObj = (zenlelixAnagrafica)component.getCmpBase("anagrafica").getObject(100, "Nominativo", nominativo);
            if (Object.Equals(zenlelixObj, null))
            {
                if (!Object.Equals(component.cmpAnagrafica, null))
                    zenlelixObj = (zenlelixAnagrafica)component.cmpAnagrafica.getObject(100, "Nominativo", nominativo);
            }
            return zenlelixObj;
        }

        /*
            ** Proprietà generali
        */

        [Description("Codice"), Category("A) Generale")]
        public string Codice
        {
            set { setVar("Codice", value); }
            get { return getVarS("Codice"); }
        }

        [Description("Titolo"), Category("A) Generale")]
        public string Titolo
        {
            set { setVar("Titolo", value); }
            get { return getVarS("Titolo"); }
        }

        [Description("Nome"), Category("A) Generale")]
        public string Nome
        {
            set { setVar("Nome", value); }
            get { return getVarS("Nome"); }
        }

        [Description("Cognome"), Category("A) Generale")]
        public string Cognome
        {
            set { setVar("Cognome", value); }
            get { return getVarS("Cognome"); }
        }

        /// <summary>
        /// The converter limits input to the loaded category descriptions. Reads go through
        /// getCheckString with "Generico", the same category the XML import starts from.
        /// </summary>
        [Description("Categoria"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "CategoriaAnagrafica.Descrizione")]
        public string Categoria
        {
            set { setVar("Categoria", value); }
            get { return getCheckString("Categoria", "Generico"); }
        }

        [Description("Tags cui è associata l'anagrafica"), Category("A) Generale")]
        [Position(-1, 0, 0) ]
        [Extended(true)]
        public string Tags
        {
            set { setVar("Tags", value); }
            get { return getVarS("Tags"); }
        }
        
        [Description("Nominativo"), Category("A) Generale")]
        public string Nominativo
        {
            get
            {
                // RagioneSociale wins if set. Otherwise title, first name and surname are joined
                // only in the three shapes below, and any other mix (for example a title with no
                // first name) leaves the value empty so it falls back to Codice. Titolo "T", Nome
                // "N", Cognome "C" gives "T N C"; Nome "N" alone gives Codice.
                string nominativo = RagioneSociale;
                if (nominativo.Equals(""))
                {
                    if (!Titolo.Equals("") && !Nome.Equals("") && !Cognome.Equals(""))
                        nominativo = Titolo + " " + Nome + " " + Cognome;
                    else if (Titolo.Equals("") && !Nome.Equals("") && !Cognome.Equals(""))
                        nominativo = Nome + " " + Cognome;
                    else if (Titolo.Equals("") && Nome.Equals("") && !Cognome.Equals(""))
                        nominativo = Cognome;
                }
                if (nominativo.Equals(""))
                {
                    nominativo = Codice;
                }
                // There is no setter. The computed value is written back to the Nominativo field
                // so that list columns and getAnagraficaByNominativo can use it.
                setVar("Nominativo", nominativo);
                return nominativo;
            }
        }

        [Description("Ragione sociale"), Category("A) Generale")]
        public string RagioneSociale
        {
            set { setVar("RagioneSociale", value); }
            get { return getVarS("RagioneSociale"); }
        }

        [Description("Titolare/Legale rappresentante"), Category("I.1) Info fiscali")]
        [Extended(true)]
        public string Titolare
        {
            set { setVar("Titolare", value); }
            get { return getVarS("Titolare"); }
        }

        [Description("Settore di attività"), Category("I.1) Info fiscali")]
        [Extended(true)]
        public string Settore
        {
            set { setVar("Settore", value); }
            get { return getVarS("Settore"); }
        }

        [Description("Codice fiscale"), Category("I.1) Info fiscali")]
        [Extended(true)]
        public string CF
        {
            set { setVar("CF", value); }
            get { return getVarS("CF"); }
        }

        [Description("Partita IVA"), Category("I.1) Info fiscali")]
        [Extended(true)]
        public string PIVA
        {
            set { setVar("PIVA", value); }
            get { return getVarS("PIVA"); }
        }

        /// <summary>
        /// Cached registration. The getter parses the stored "descrizione;numero;date" text only
        /// while descrizione is empty, then keeps returning the cached object, so later changes to
        /// the row field are not re-read.
        /// </summary>
        InfoIscrizione iOrdine;
        [TypeConverter(typeof(ExpandableObjectConverter)), Description("Ordine professionale"), Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione OrdineProfessionale
        {
            get
            {
                if (!iOrdine.descrizione.Equals(""))
                    return iOrdine;

                string values = getVarS("OrdineProfessionale");
                // A stored "0" is treated like an empty value. That leaves descrizione empty, so
                // ToString shows "(non assegnato)" and the next read parses again.
                if (values.Equals("0")) values = "";
                iOrdine.set(values);
                return iOrdine;
            }
            // The setter ignores its value. Changes reach the row only through InfoIscrizione's
            // own setters, which call save.
            set { }
        }

        InfoIscrizione iCCIAA;
        [TypeConverter(typeof(ExpandableObjectConverter)), Description("Camera di Commercio (inserire Provincia e numero di iscrizione)"), Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione CCIAA
        {
            get
            {
                if (!iCCIAA.descrizione.Equals(""))
                    return iCCIAA;

                string values = getVarS("CCIAA");
                if (values.Equals("0")) values = "";
                iCCIAA.set(values);
                return iCCIAA;
            }
            set { }
        }

        InfoIscrizione iAlboArt;
        [TypeConverter(typeof(ExpandableObjectConverter)), Description("Albo Imprese Artigiane (inserire Provincia e numero di iscrizione)"), Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione AlboArtigiani
        {
            get
            {
                if (!iAlboArt.descrizione.Equals(""))
                    return iAlboArt;

                string values = getVarS("AlboArtigiani");
                if (values.Equals("0")) values = "";
                iAlboArt.set(values);
                return iAlboArt;
            }
            set { }
        }

        [Description("Indirizzo"), Category("B) Posizione")]
        public string Indirizzo
        {
            set { setVar("Indirizzo", value); }
            get { return getVarS("Indirizzo"); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), Description("Comune"), Category("A) Generale")]
        public string Comune
        {
            // Setting Comune also sets Provincia from component.getProv. Assigning Provincia after
            // Comune, as the import does, replaces that lookup.
            set { setVar("Comune", value); Provincia = component.getProv(value); }
            get { return getVarS("Comune"); }
        }

        [Description("Provincia"), Category("B) Posizione")]
        public string Provincia
        {
            set { setVar("Provincia", value); }
            get { return getVarS("Provincia"); }
        }

        [Description("CAP"), Category("B) Posizione")]
        public string CAP
        {
            set { setVar("CAP", value); }
            get { return getVarS("CAP"); }
        }

        [Description("Telefono"), Category("R) Recapiti")]
        public string Telefono
        {
            set { setVar("Telefono", value); }
            get { return getVarS("Telefono"); }
        }

        [Description("Fax"), Category("R) Recapiti")]
        public string Fax
        {
            set { setVar("Fax", value); }
            get { return getVarS("Fax"); }
        }

        [Description("Email"), Category("R) Recapiti")]
        public string Email
        {
            set { setVar("Email", value); }
            get { return getVarS("Email"); }
        }

        [Description("pec"), Category("R) Recapiti")]
        public string pec
        {
            set { setVar("pec", value); }
            get { return getVarS("pec"); }
        }

        [DisplayName("Sito web"), Description("Sito web"), Category("R) Recapiti")]
        public string SitoWeb
        {
            set { setVar("SitoWeb", value); }
            get { return getVarS("SitoWeb"); }
        }

        [Description("Eventuale riferimento ad un archivio esterno"), Category("A) Generale")]
        [Extended(true)]
        public string Riferimento
        {
            set { setVar("Riferimento", value); }
            get { return getVarS("Riferimento"); }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Note"), Category("A) Generale")]
        public string Note
        {
            set { setVar("Note", value); }
            get { return getVarS("Note"); }
        }

        public override string getFilterImportData(int mode)
        {
            // Offers only XML files, in the filter syntax used by file dialogs.
            string filter = "File anagrafica (*.xml)|*.xml";
            return filter;
        }

        public override bool loadExternalData(string filename)
        {
            // The extension test is case-sensitive, so a name ending in ".XML" returns false.
            if (!filename.EndsWith(".xml"))
                return false;
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, external resources referenced by the file are not resolved during
            // Load.
            xDoc.XmlResolver = null;
            XmlNodeList nList;
            try
            {
                xDoc.Load(filename);
            }
            catch (Exception exc)
            {
                // A load or parse failure is reported as a warning and returns false.
                component.addWarning("Errore nel caricamento anagrafica: " + exc.Message);
                return false;
            }
            nList = xDoc.SelectNodes("ArchivioAnagrafica");
            // A document without an ArchivioAnagrafica root returns true with nothing imported.
            if (nList.Count == 0)
                return true;

            // avvia il processo di elaborazione
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";

            nList = xDoc.SelectNodes("ArchivioAnagrafica/Anagrafica");
            // Each Anagrafica element gives Codice, Nominativo, Nome, Cognome, Titolo,
            // RagioneSociale and Categoria as attributes. Its Indirizzo, Recapiti, DatiFiscali,
            // OrdineProfessionale, AlboArtigiani and CCIAA children fill the rest. Unknown names
            // are ignored, and missing ones keep the defaults below, "Generico" for Categoria.
            foreach (XmlNode eleOt in nList)
            {
                string Codice = "";
                string Titolo = "";
                string Nominativo = "";
                string Nome = "";
                string Cognome = "";
                string Categoria = "Generico";
                string RagioneSociale = "";
                string Via = "";
                string Comune = "";
                string Prov = "";
                string CAP = "";
                string Tel = "";
                string Fax = "";
                string Cell = "";
                string Email = "";
                string CF = "";
                string PIVA = "";
                string Titolare = "";
                string Settore = "";
                string ON_Ente = "";
                string ON_Num = "";
                string ON_Data = "";
                string AA_Ente = "";
                string AA_Num = "";
                string AA_Data = "";
                string CC_Ente = "";
                string CC_Num = "";
                string CC_Data = "";

                // InnerText joins the text of all descendants, so the label shows whatever text
                // content the element has.
                component.executeProcessLabel = "Caricamento dati " + eleOt.InnerText;
                foreach (XmlAttribute child in eleOt.Attributes)
                {
                    if (child.Name.Equals("Codice"))
                        Codice = child.Value;
                    else if (child.Name.Equals("Nominativo"))
                        Nominativo = child.Value;
                    else if (child.Name.Equals("Nome"))
                        Nome = child.Value;
                    else if (child.Name.Equals("Cognome"))
                        Cognome = child.Value;
                    else if (child.Name.Equals("Titolo"))
                        Titolo = child.Value;
                    else if (child.Name.Equals("Nome"))
                        Nome = child.Value;
                    else if (child.Name.Equals("RagioneSociale"))
                        RagioneSociale = child.Value;
                    else if (child.Name.Equals("Categoria"))
                        Categoria = child.Value;
                }
                foreach (XmlNode child in eleOt.ChildNodes)
                {
                    if (child.Name.Equals("Indirizzo"))
                    {
                        foreach (XmlAttribute el2 in child.Attributes)
                        {
                            if (el2.Name.Equals("Via"))
                                Via = el2.Value;
                            else if (el2.Name.Equals("Comune"))
                                Comune = el2.Value;
                            else if (el2.Name.Equals("Prov"))
                                Prov = el2.Value;
                            else if (el2.Name.Equals("CAP"))
                                CAP = el2.Value;
                        }
                    }
                    else if (child.Name.Equals("Recapiti"))
                    {
                        foreach (XmlAttribute el2 in child.Attributes)
                        {
                            if (el2.Name.Equals("Tel"))
                                Tel = el2.Value;
                            else if (el2.Name.Equals("Fax"))
                                Fax = el2.Value;
                            else if (el2.Name.Equals("Cell"))
                                Cell = el2.Value;
                            else if (el2.Name.Equals("Email"))
                                Email = el2.Value;
                        }
                    }
                    else if (child.Name.Equals("DatiFiscali"))
                    {
                        foreach (XmlAttribute el2 in child.Attributes)
                        {
                            if (el2.Name.Equals("CF"))
                                CF = el2.Value;
                            else if (el2.Name.Equals("PIVA"))
                                PIVA = el2.Value;
                            else if (el2.Name.Equals("Titolare"))
                                Titolare = el2.Value;
                            else if (el2.Name.Equals("Settore"))
                                Settore = el2.Value;
                        }
                    }
                    else if (child.Name.Equals("OrdineProfessionale"))
                    {
                        foreach (XmlAttribute el2 in child.Attributes)
                        {
                            if (el2.Name.Equals("Ente"))
                                ON_Ente = el2.Value;
                            else if (el2.Name.Equals("Num"))
                                ON_Num = el2.Value;
                            else if (el2.Name.Equals("Data"))
                                ON_Data = el2.Value;
                        }
                    }
                    else if (child.Name.Equals("AlboArtigiani"))
                    {
                        foreach (XmlAttribute el2 in child.Attributes)
                        {
                            if (el2.Name.Equals("Ente"))
                                AA_Ente = el2.Value;
                            else if (el2.Name.Equals("Num"))
                                AA_Num = el2.Value;
                            else if (el2.Name.Equals("Data"))
                                AA_Data = el2.Value;
                        }
                    }
                    else if (child.Name.Equals("CCIAA"))
                    {
                        foreach (XmlAttribute el2 in child.Attributes)
                        {
                            if (el2.Name.Equals("Ente"))
                                CC_Ente = el2.Value;
                            else if (el2.Name.Equals("Num"))
                                CC_Num = el2.Value;
                            else if (el2.Name.Equals("Data"))
                                CC_Data = el2.Value;
                        }
                    }
                }
                // Any exception while building this record is swallowed, so the loop goes on with
                // the next element and the method still returns true. Values already assigned stay
                // on the record.
                try
                {
                    // Without a Codice the code becomes "Cognome Nome". This happens before
                    // Nominativo is split, so a record with only Nominativo "A B" gets Codice " "
                    // and then Nome "A", Cognome "B".
                    if (Codice.Equals(""))
                        Codice = Cognome + " " + Nome;
                    // Nominativo is split on single spaces only when no name part was given. Three
                    // words give title, first name and surname; two give first name and surname;
                    // one gives surname; any other count leaves them empty.
                    if (!Nominativo.Equals("") && Titolo.Equals("") && Nome.Equals("") && Cognome.Equals(""))
                    {
                        string[] nom = Nominativo.Split(' ');
                        if (nom.Length == 3)
                        {
                            Titolo = nom[0];
                            Nome = nom[1];
                            Cognome = nom[2];
                        }
                        else if (nom.Length == 2)
                        {
                            Nome = nom[0];
                            Cognome = nom[1];
                        }
                        else if (nom.Length == 1)
                        {
                            Cognome = nom[0];
                        }
                    }
                    // add reuses the record with this Codice, so a code repeated in the file
                    // overwrites the same record's fields. Categoria is used only when the record
                    // is created, so an existing record keeps its old category.
                    zenlelixAnagrafica an = add(component, Categoria, Codice);
                    if (!Object.Equals(an, null))
                    {
                        an.Codice = Codice;
                        an.Titolo = Titolo;
                        an.Nome = Nome;
                        an.Cognome = Cognome;
                        an.RagioneSociale = RagioneSociale;
                        an.Indirizzo = Via;
                        an.Comune = Comune;
                        an.Provincia = Prov;
                        an.CAP = CAP;
                        an.Telefono = Tel;
                        an.Fax = Fax;
                        an.Email = Email;
                        an.CF = CF;
                        an.PIVA = PIVA;
                        an.Titolare = Titolare;
                        an.Settore = Settore;

                        if (!ON_Ente.Equals(""))
                        {
                            // Assigning through the setter has no effect, so the next three lines
                            // act on the cached object the getter returns, whose setters save each
                            // change into the row.
                            an.OrdineProfessionale = new InfoIscrizione(an, "OrdineProfessionale");
                            an.OrdineProfessionale.Descrizione = ON_Ente;
                            an.OrdineProfessionale.Numero = ON_Num;
                            // Convert.ToDateTime follows the current culture. An empty or
                            // unparsable Data throws, and the catch below drops the rest of this
                            // record's assignments.
                            an.OrdineProfessionale.Data = Convert.ToDateTime(ON_Data);
                        }
                        if (!AA_Ente.Equals(""))
                        {
                            an.AlboArtigiani = new InfoIscrizione(an, "AlboArtigiani");
                            an.AlboArtigiani.Descrizione = AA_Ente;
                            an.AlboArtigiani.Numero = AA_Num;
                            an.AlboArtigiani.Data = Convert.ToDateTime(AA_Data);
                        }
                        if (!CC_Ente.Equals(""))
                        {
                            an.CCIAA = new InfoIscrizione(an, "CCIAA");
                            an.CCIAA.Descrizione = CC_Ente;
                            an.CCIAA.Numero = CC_Num;
                            an.CCIAA.Data = Convert.ToDateTime(CC_Data);
                        }
                    }

                }
                catch
                {

                }
            }
            // Returns true whether or not individual records failed.
            return true;
        }

        /// <summary>
        /// Holds one registration, with issuing body, number and date, for a named field of its
        /// owner object. The registration is stored in that field as "descrizione;numero;date"
        /// text, and each property setter saves right away.
        /// </summary>
        public class InfoIscrizione
        {
            public zenlelixObject zenlelixObj;
            public string varname;
            public string descrizione;
            string numero;
            /// <summary>
            /// Holds default(DateTime), i.e. DateTime.MinValue, until Data or setData assigns it.
            /// </summary>
            DateTime data;
            public InfoIscrizione(zenlelixObject zenlelixObj, string varname)
            {
                this.zenlelixObj = zenlelixObj;
                this.varname = varname;
                this.descrizione = "";
                this.numero = "";
            }

            public void set(string values)
            {
                // Parts that are missing keep their previous values, so "A;12" sets descrizione
                // and numero and leaves data as it was.
                string[] val = values.Split(';');
                if (val.Length > 0)
                    descrizione = val[0];
                if (val.Length > 1)
                    numero = val[1];
                if (val.Length > 2)
                    setData(val[2]);
            }

            public void setData(string sData)
            {
                // The three parts are read as day, month and year. Any other number of parts sets
                // the current time. Non-numeric parts make Convert.ToInt16 throw, and an
                // impossible day or month makes the DateTime constructor throw.
                string[] val = sData.Split('/');
                if (val.Length == 3)
                    data = new DateTime(Convert.ToInt16(val[2]), Convert.ToInt16(val[1]), Convert.ToInt16(val[0]));
                else
                    data = DateTime.Now;
            }

            public override string ToString()
            {
                // Prints the number and date only when a body is set, otherwise the same
                // placeholder the category list uses.
                if (!descrizione.Equals(""))
                    return descrizione + " n°" + numero + " in data " + data.ToShortDateString();
                else
                    return "(non assegnato)";
            }

            public void save()
            {
                // The date is written with ToShortDateString, which follows the current culture,
                // while setData reads it back as day/month/year split on '/'.
                zenlelixObj.setVar(varname, descrizione + ";" + numero + ";" + data.ToShortDateString());
            }

            public string Descrizione
            {
                set { this.descrizione = value;  save(); }
                get { return descrizione; }
            }

            public string Numero
            {
                set { this.numero = value; save(); }
                get{ return numero; }
            }

            public DateTime Data
            {
                set { this.data = value; save(); }
                get { return data; }
            }
        }

        // implementazione di IEdsLocation
        public string getDescriptionLocation()
        {
            // Returns the street address only, without Comune, Provincia or CAP.
            return Indirizzo;
        }

        public double[] getLatLonLocation()
        {
            // No coordinates are stored, so callers always get null.
            return null;
        }

        public string getLinkLocation()
        {
            return getLink();
        }

    }
}
