/*
 * Manages technical elements of object type 473, each tied to a work item of type 661 and a
 * technological unit of type 472 through integer ids. They are shown in a three-level tree of
 * Opera, Unità and Titolo, ordered by Pos. Elements can be created one at a time through add,
 * rebuilt from an XML maintenance manual by loadExternalData, or imported from CSV by the Importa
 * command. getCommands adds lists of requirements, checks, anomalies and interventions, plus any
 * resource lists configured for this object name, and ExecuteAction resolves an action number
 * against a freshly rebuilt copy of that menu.
 */
using selbeZa;
using selbeZa.editor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml;

namespace selbeZa
{
    public class csiElementoTecnico : csiPd
    {
        /// <summary>
        /// Rows are read as table name, relation name and owning object name; only rows naming
        /// ElementoTecnico produce commands.
        /// </summary>
        public static string[,] _ListofTipoResources = null;

        public csiElementoTecnico(csiComponent component) : base(component, 0)
        {
        }

        public csiElementoTecnico(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// init runs only when bInit is true; the other constructors never call it.
        /// </summary>
        public csiElementoTecnico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            Titolo = "";
            copyFrom(component.getObject(csiType()));
            // Pos is taken from the component's next value for the Pos field and must convert to
            // an integer.
            Pos = Convert.ToInt32(component.getNextName(csiType(), "Pos", ""));
        }

        public override string objectName()
        {
            return "ElementoTecnico";
        }

        public override string objectListName()
        {
            return "Elementitecnici";
        }

        public override int csiType()
        {
            return 473;
        }

        public override int getIcon(int mode)
        {
            return 251;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires the source to be a csiElementoTecnico; both ids, title and
            // description are copied.
            csiElementoTecnico objP = (csiElementoTecnico)csiObj;
            IdCorpoOpera = objP.IdCorpoOpera;
            IdUnitaTecnologica = objP.IdUnitaTecnologica;
            Titolo = objP.Titolo;
            Descrizione = objP.Descrizione;
        }

        public override string[] getHideProperties()
        {
            List<string> arr = new List<string>(base.getHideProperties());
            arr.AddRange(new string[] { "Codice", "Raggruppamento" });
            return arr.ToArray();
        }

        /// <summary>
        /// Pos is the count of type-473 rows taken before this object is added, plus one, so with
        /// four existing elements the new one gets Pos 5, overriding the value setDefault chose.
        /// </summary>
        public static csiElementoTecnico add(csiComponent component, int IdCorpoOpera, int IdUnitaTecnologica, string elemTitolo, string elemText)
        {
            int cnt = component.getDataCount(473);
            csiElementoTecnico obj = new csiElementoTecnico(component);

            // The data row is created before defaults and fields are set, and the object is
            // registered with addNewObject only after it is filled.
            obj.createDataRow();

            obj.setDefault();
            obj.IdCorpoOpera = IdCorpoOpera;
            obj.IdUnitaTecnologica = IdUnitaTecnologica;
            obj.Titolo = elemTitolo;
            obj.Descrizione = elemText;
            obj.Pos = ++cnt;
            component.addNewObject(obj);
            return obj;
        }

        /// <summary>
        /// Level names and the icons from getIconsLevel are parallel arrays, so both must keep
        /// three entries in the same order.
        /// </summary>
        public override string[] getVarsLevel()
        {
            return new string[] { "Opera", "Unità", "Titolo" };
        }

        public override string getVarPos()
        {
            return "Pos";
        }

        public override int[] getIconsLevel()
        {
            return new int[] { 251, 1182, getIcon(0) };
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "XML|*.xml";
        }

        public override bool loadExternalData(string filename)
        {
            // Only file names ending in .xml, compared case-sensitively, are accepted; anything
            // else returns false without touching existing data.
            if (!filename.EndsWith(".xml")) return false;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            try
            {
                doc.Load(filename);
            }
            catch (Exception e)
            {
                component.addWarning("Errore nel caricamento del manuale: " + e.Message);
                return false;
            }
            // All technical elements are deleted before the root check, so a valid XML file
            // without a ManualeManutenzione root leaves the list empty and still returns true.
            component.clearData(473);
            if (doc.SelectNodes("ManualeManutenzione").Count == 0) return true;
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";
            // The walk goes ManualeManutenzione, then Opera, then Unità, then Elemento. Each
            // Elemento takes its Titolo attribute as title and its inner text as description.
            foreach (XmlNode child in doc.SelectNodes("ManualeManutenzione/Opera"))
            {
                string titolo = "";
                string descrizione = "";
                // The position counter is declared per Opera, so numbering restarts at 1 for each
                // work item.
                int pos = 0;
                // The progress label shows the whole inner text of the current Opera node.
                component.executeProcessLabel = "Caricamento dati " + child.InnerText;
                foreach (XmlAttribute children2 in child.Attributes)
                {
                    if (children2.Name.Equals("Nome"))
                    {
                        string Nome = children2.Value;
                    }
                }
                foreach (XmlNode child2 in child.ChildNodes)
                {
                    if (child2.Name.Equals("Unità"))
                    {
                        foreach (XmlAttribute children3 in child2.Attributes)
                        {
                            if (children3.Name.Equals("Nome"))
                            {
                                string Unita = children3.Value;
                            }
                        }
                        foreach (XmlNode child3 in child2.ChildNodes)
                        {
                            if (child3.Name.Equals("Elemento"))
                            {
                                foreach (XmlAttribute children4 in child3.Attributes)
                                {
                                    if (children4.Name.Equals("Titolo"))
                                    {
                                        titolo = children4.Value;
                                    }
                                }
                                descrizione = child3.InnerText;
                                csiElementoTecnico obj2 = (csiElementoTecnico)component.getObject(473, 0);
                                obj2.createDataRow();
                                obj2.setDefault();
                                obj2.IdCorpoOpera = IdCorpoOpera;
                                obj2.IdUnitaTecnologica = IdUnitaTecnologica;
                                obj2.Titolo = titolo;
                                obj2.Descrizione = descrizione;
                                obj2.Pos = ++pos;
                                component.addNewObject(obj2);
                            }
                        }
                    }
                }
            }
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dic = base.getCommands();
            csiActionCommand cmd;
            cmd = new csiActionCommand(component, this);
            // Only Importa and the resource commands get sequential numbers and bSend2obj. The
            // four related lists carry cmd 1 and the type to open.
            cmd.cmd = dic.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 1190;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.title = "Importa";
            dic.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 474;
            cmd.icon = 1190;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.title = "Requisiti";
            dic.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 487;
            cmd.icon = 1190;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.title = "Controlli";
            dic.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 476;
            cmd.icon = 1190;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.title = "Anomalie";
            dic.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 477;
            cmd.icon = 1190;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.title = "Interventi";
            dic.Add(cmd.title, cmd);
            // Same resource loop as in csiActivity; titles must stay distinct from the fixed ones
            // because Dictionary.Add throws on duplicates.
            if (!Equals(_ListofTipoResources, null))
			{
				for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
				{
					if (_ListofTipoResources[i - 1, 2].Equals(objectName()))
					{
						string tableName = _ListofTipoResources[i - 1, 0];
						int otId = component.getCsiTypeByName(tableName);
						if (otId != 0)
						{
							csiObject obj = component.getObject(otId);
							if (!Equals(obj, null))
							{
								cmd = new csiActionCommand(component, this);
								cmd.cmd = dic.Count + 1;
								cmd.bSend2obj = true;
								cmd.bDataEditView = true;
								cmd.bDataListView = true;
								cmd.icon = obj.getIcon(0);
								cmd.ot_type = obj.csiType();
								cmd.title = obj.objectListName();
								dic.Add(cmd.title, cmd);
							}
						}
					}
				}
			}
			return dic;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The menu is rebuilt to map the action number to a title, so _ListofTipoResources
            // must not change between showing the menu and running the command.
            string commandKey = component.getCommandKey(getCommands(), action);
			if (commandKey.Equals("Importa"))
			{
				// The import runs only after a yes answer and a non-empty CSV file name.
				if (csiActionCommand.ShowQueryYesNo(component, this, "Ricreo la lista degli elementi?"))
				{
					string filename = csiActionCommand.OpenFileDialog(component, this, "file da importare", "file csv|*.csv", "");
					if (filename != null && !filename.Equals(""))
					{
						// Pairs the title, description and both id properties with the names
						// importCSV uses; the ids are paired with the names Opera and Unità.
						Dictionary<string, string> columns = new Dictionary<string, string>();
						columns.Add("Titolo", "Titolo");
						columns.Add("Descrizione", "Descrizione");
						columns.Add("IdCorpoOpera", "Opera");
						columns.Add("IdUnitaTecnologica", "Unità");
						try
						{
							if (csiDataImport.importCSV(filename, component, csiType(), columns))
							{
								csiActionCommand.ShowMessage(component, this, "Importazione eseguita con successo");
							}
							else
							{
								csiActionCommand.ShowMessage(component, this, "Impossibile eseguire l'importazione");
							}
						}
						catch (Exception ex)
						{
							csiActionCommand.ShowMessage(component, this, "Impossibile eseguire l'importazione: " + ex.Message);
						}
					}
				}
			}
			if (!Equals(_ListofTipoResources, null))
			{
				for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
				{
					if (_ListofTipoResources[i - 1, 2].Equals(objectName()))
					{
						string tableName = _ListofTipoResources[i - 1, 0];
						string relationName = _ListofTipoResources[i - 1, 1];
						int otId = component.getCsiTypeByName(tableName);
						if (otId != 0)
						{
							csiObject relObj = component.getObject(otId);
							if (!Equals(relObj, null))
							{
								if (commandKey.Equals(relObj.objectListName()))
								{
									// Unlike csiActivity, the related object name is followed by
									// .*, and no message is shown when nothing is found.
									csiObject[] arr = component.queryAssociazioni(relObj.objectName() + ".*", relationName, objectName() + "." + getName());
									if(arr.Length >0)
									{
										List<string> selection = component.getSelectionByAssociazioni(arr, "Link1");
										if(selection.Count > 0)
										{
											component.addSelection("associazioni", selection);
											csiActionCommand.ShowDataEditSelection(component, this, relObj.csiType(), "associazioni");
										}
									}
								}
							}
						}
					}
				}
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        [Description("Opera")]
        [CategoryAttribute("A) Generale")]
        [Browsable(false)]
        public int IdCorpoOpera
        {
            get { return getVarI("IdCorpoOpera"); }
            set { setVar("IdCorpoOpera", value); }
        }
		[Description("Opera")]
        [CategoryAttribute("A) Generale")]
        public string Opera
        {
            // Read-only: resolves the type-661 object whose ID equals IdCorpoOpera, stores its
            // Titolo in the Opera field through setVarS and returns that call's result.
            get { return setVarS("Opera", component.getObject(661, "ID", IdCorpoOpera.ToString()).getVarS("Titolo")); }
        }

        [Description("Unità tecnologica")]
        [CategoryAttribute("A) Generale")]
        [Browsable(false)]
        public int IdUnitaTecnologica
        {
            get { return getVarI("IdUnitaTecnologica"); }
            set { setVar("IdUnitaTecnologica", value); }
        }
        [Description("Unità tecnologica")]
        [CategoryAttribute("A) Generale")]
        public string Unità
        {
            // Same as Opera, but resolves the technological unit of type 472 through
            // IdUnitaTecnologica.
            get { return setVarS("Unità", component.getObject(472, "ID", IdUnitaTecnologica.ToString()).getVarS("Titolo")); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Utilizzo corretto")]
        [CategoryAttribute("A) Generale")]
        public string Utilizzo
        {
            get { return getVarS("Utilizzo"); }
            set { setVar("Utilizzo", value); }
        }
    }
}
