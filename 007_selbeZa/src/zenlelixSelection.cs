/*
 * Stores a named group of object references as one string in the Elementi variable. Entries are
 * separated by ';', and each is either a "type.ID" link or "0" for an empty slot. The Elementi
 * property converts between that string and csiObjectInSelection arrays, while setElements,
 * remove, insert, up and down edit the string directly, with 1-based positions in remove, up and
 * down. getFilter decides which object types setElements accepts; it returns null here, so
 * subclasses supply it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using csiUtility.PropertyGrid;

namespace selbeZa
{
    public class csiSelection : csiObject, ICsiViewObject, IGroup
    {
        //***Costruttori
        public csiSelection( csiComponent component )
            : base(component, 0)
        {
        }
        public csiSelection(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiSelection(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // The base receives no bInit, so init runs once, from here.
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            // Base defaults come first; then Nome takes the component's next name for this type,
            // passing through the uniqueness check of the Nome setter.
            base.setDefault();

            //Inizializzazione
            this.Nome = component.getNextName(csiType(), "");
        }


        public override string objectName()
        {
            return "Selezione";
        }
        public override string objectListName()
        {
            return "Selezioni";
        }
        public override int csiType()
        {
            return 906;
        }


		//***Interfaccia grafica
        public virtual List<int> getFilter()
        {
            return null;
        }


		//***Gestione elementi aggregati
        public virtual void setElements(string selection)
        {
            if (Object.Equals(selection, null)) return;

            //Prende tutti i componenti e controlla se possono stare all'interno di questo aggregato
            string[] objSels = selection.Split(';');
            if (objSels.Length == 0) return;
            List<int> filter = getFilter();
            // No filter means no type is allowed, so Elementi stays unchanged.
            if (Object.Equals(filter, null)) return;
            for (int j = 1; j <= objSels.Length; j++)
                {
                csiObjectLink link = new csiObjectLink(objSels[j - 1]);
                // One link whose type is outside the filter rejects the whole string, so nothing
                // is partly stored.
                if (!filter.Contains(link.ot_type))
                    {
                    return;
                    }
                }            
            setVar("Elementi", selection);
        }
        public override List<string> getViewMode(int drawmode)
        {
            return null;
        }


        //***Metodi generici
        public virtual bool includiInTavola()
        {
            return false;
        }

        //***Gestione elementi aggregati
        public virtual void saveElements(csiObjectInSelection[] list)
		{
			// Goes through the Elementi setter, so unlike setElements there is no filter check.
			this.Elementi = list;
		}

        public virtual csiObjectInSelection[] getElements()
		{
			return this.Elementi;
		}

		//***Gestione selezioni secondarie
        public bool remove(int c)
        {
            // retrieve current list
            String sSelection = getVarS("Elementi");

            // split
            string[] objSels = sSelection.Split(';');
            if (Object.Equals(objSels, null)) return false;

            // remove selected object
            if (objSels.Length == 0) return false;
            sSelection = "";
            // j counts from 1 and the entry at position c is skipped: "a;b;c" with c = 2 becomes
            // "a;c". A c outside 1..count rewrites the same list and still returns true.
            for (int j = 1; j <= objSels.Length; j++)
				{
                if (j != c)
					{
                    if (!sSelection.Equals("")) sSelection += ";";
                    sSelection += objSels[j-1];
                    }
				}

            // update selection
            setVar("Elementi", sSelection);

            return true;
        }
        public string makeSelectionByList( List<String> list)
            {
            string sSelection = "";
            // Joins with ';' and no trailing separator: ["a","b"] gives "a;b", and an empty list
            // gives "".
            for (int j = 1; j <= list.Count; j++)
                {
                sSelection += list[j - 1];
                if (j < list.Count) sSelection += ";";
                }

            return sSelection;
            }
		public bool insert(string elem, string elem_prec)
		{
			//Recupera la lista corrente
			string sSel = getVarS("Elementi");
			// Nothing changes and false is returned unless ExtStrings.existsString reports
			// elem_prec in the stored string.
			if (!ExtStrings.existsString(elem_prec, sSel)) return false;

			//Splitta
			string[] objSels = sSel.Split(';');
			if (!Object.Equals(objSels, null) && objSels.Length > 0)
			{
				//Scandisce la lista inserendo il nuovo elemento dopo quello precedente
				List<string> list = new List<string>();
                for (int j = 1; j <= objSels.Length; j++)
				{
					list.Add(objSels[j-1]);
					// elem goes after every entry equal to elem_prec: "a;b;a" with elem x after a
					// becomes "a;x;b;a;x".
					if (objSels[j-1].Equals(elem_prec))
					{
						list.Add(elem);
					}
				}
				
				//Aggiorna la selezione
				setVar("Elementi", makeSelectionByList(list));

				//OK
				return true;
			}

			//Errore
			return false;
		}
		public bool up(int c)
		{
			//Divide tutti gli elementi
			string sel = getVarS("Elementi");
			string[] objSels = sel.Split(';');
			if (!Object.Equals(objSels, null) && objSels.Length > 0)
			{
                // Swaps entry c with the one before it, so c must be 2..count. "a;b;c" with c = 3
                // becomes "a;c;b"; c = 1 returns false with no change.
                if (c >= 2 && c <= objSels.Length)
                {
                    string tmp = objSels[c - 2];
                    objSels[c - 2] = objSels[c - 1];
                    objSels[c - 1] = tmp;
                }
				else
				    {
					return false;
                    }

                //Riscrive la lista
                sel = "";
                for (int j = 1; j <= objSels.Length; j++)
				    {
                    if (!sel.Equals("")) sel += ";";
                    sel += objSels[j - 1];
                    }
				setVar("Elementi",sel);
				}

			return true;
		}
		public bool down(int c)
		{
			//Divide tutti gli elementi
			string sel = getVarS("Elementi");
			string[] objSels = sel.Split(';');
			if (!Object.Equals(objSels, null) && objSels.Length > 0)
			{
                // Swaps entry c with the one after it, so c must be 1..count-1. "a;b;c" with c = 1
                // becomes "b;a;c"; c = 3 returns false.
                if (c >= 1 && c < objSels.Length)
                {
                    string tmp = objSels[c];
                    objSels[c] = objSels[c - 1];
                    objSels[c - 1] = tmp;
                }
				else
				    {
					return false;
                    }

                // ricostruisce la selezione
                sel = "";
                for (int j = 1; j <= objSels.Length; j++)
				    {
                    if (!sel.Equals("")) sel += ";";
                    sel += objSels[j - 1];
                    }
				setVar("Elementi", sel);
				}

			return true;
		}		




		//***Proprieta' di oggetto
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1,1,1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A name rejected by checkPrimaryKey is not stored; showPrimaryKey reports it and the
            // old name stays.
            set
            {
                //Controllo unicita
                if (checkPrimaryKey("Nome", value)) { setVar("Nome", value);}

                //Notifica l'errore
                else { showPrimaryKey("Nome"); }
            }
        }




		//Elementi della selezione
		[Description("Elementi del gruppo")]
		[Category("A) Generale")]
		[Position(0, -1, 0)]
		public csiObjectInSelection[] Elementi
		{
			//Lettura
			get
			{
				//Recupera
				string sel = getVarS("Elementi");
				// An empty string or a lone "0" means no elements and yields null, not an empty
				// array.
				if (sel.Equals("") || sel.Equals("0")) return null;

				//Splitta i collegamenti
				string[] objSels = sel.Split(';');
				if (objSels.Length == 0) return null;

				//Risolve tutti i riferimenti
				csiObjectInSelection[] list = new csiObjectInSelection[objSels.Length];
                for (int j = 1; j <= objSels.Length; j++)
					{
					// "0" placeholders become null entries, so the array keeps the stored
					// positions.
					if (objSels[j-1].Equals("0"))
						{
						list[j-1] = null;
						}
					else
					    {
						//Splitta il collegamento
						string[] link = objSels[j-1].Split('.');
						// A link must split into exactly two parts on '.', otherwise its slot
						// stays null. Non-numeric parts make Convert.ToInt32 throw a
						// FormatException.
						if (link.Length == 2)
						    {
							int ot_type = System.Convert.ToInt32(link[0]);
							int ID = System.Convert.ToInt32(link[1]);

						    //Prova a cercarlo nei tipi scalari
						    csiObject obj = component.getObject(ot_type, "ID", ID.ToString());

							//Prova a cercarlo nelle tipologie
							if (Object.Equals(obj, null))
								{
							    // Only type 208 gets a second lookup, in component.cmpTipologie;
							    // any other unresolved link leaves a null slot.
							    if (ot_type == 208)
							        {
								    if (!Object.Equals(component.cmpTipologie, null))
										{
										obj = component.cmpTipologie.getObject(ot_type, "ID", ID.ToString());
										}
							        }
								}                            

						    //Aggiorna la lista
						    if (!Object.Equals(obj, null))
							    {
							    list[j - 1] = new csiObjectInSelection(obj.objectName() + "." + obj.getName(), ot_type, ID, 0.0);
						        }
				            }
                        }
					}

				//Restituisce la lista
				return list;
			}



            //Scrittura
            set 
				{
				string sel = "";
                // value must not be null, since its Length is read. Null entries are written as
                // "0", so reading back gives null in the same slot.
                for (int j = 1; j <= value.Length; j++)
					{
					//Prepara la selezione
					if (value[j-1] != null)
					    {
						sel += value[j-1].getLink();
					    }
					else
					    {
						sel += "0";
						}
					if (j < value.Length) sel += ";";
					}
				
				//Aggiorna la selezione
				setVar("Elementi", sel);
				}
		}
	}
}
