/*
 * Builds a profile from the data rows of type 618. Each row's Progressiva is laid out along X from
 * the start point X, Y, and one topographic point is added per row. Consecutive rows are grouped
 * into transport elements, with a new element starting wherever the Tratto column changes. The
 * element class depends on the static tipo that init sets from the document extension. The links
 * of all saved elements are joined with semicolons and passed to zenlelixProfilo.add, after which
 * Y is shifted by 10.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixGeneraProfilo : zenlelixObject
    {
        /// <summary>
        /// Set by a successful genera; ExecuteAction clears it first, so it stays null if
        /// generation stops early.
        /// </summary>
        public zenlelixProfilo profilo = null;

        public static int tipo = 2;                            // tipo=1: Fognatura; tipo=2: Acquedotto; tipo=3: Deflusso

        public zenlelixGeneraProfilo(zenlelixComponent component) : base(component, 0) { }

        public zenlelixGeneraProfilo(zenlelixComponent component, int index) : base(component, index) 
        {
            init();
        }

        public zenlelixGeneraProfilo(zenlelixComponent component, int index, bool bInit) : base(component, index) 
        {
            init();
        }

        /// <summary>
        /// These are exact comparisons; an extension that matches none leaves the static tipo at
        /// its last value, which all instances share.
        /// </summary>
        public override void init()
        {
            base.init();

            String Ext = getExt();
            if (Ext.Equals("fgn") || Ext.Equals("prffgn")) tipo = 1;
            if (Ext.Equals("acq") || Ext.Equals("prfacq")) tipo = 2;
            if (Ext.Equals("def") || Ext.Equals("prfdef")) tipo = 3;
        }

        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults, the values of the component's object of this same type are
            // copied over.
            copyFrom(component.getObject(zenlelixType()));
        }

        public override String objectName()
        {
            return "GeneraProfilo";
        }

        public override int zenlelixType()
        {
            return 3184;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// The command titles serve as dictionary keys. Dati opens the data view of type 618 as
        /// command 1. Genera takes dictionary.Count + 1, which is 2, and carries this object's type
        /// and ID.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dictionary = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand pac = new zenlelixActionCommand(component, this);

            //comando dati
            pac.cmd = 1;
            pac.bDataEditView = true;
            pac.ot_type = 618;
            pac.icon = 264;
            pac.title = "Dati";
            dictionary.Add(pac.title, pac);

            //comando di generazione
            pac = new zenlelixActionCommand(component, this);
            pac.cmd = dictionary.Count + 1;
            pac.bDataEditView = true;
            pac.bSend2obj = true;
            pac.ot_type = zenlelixType();
            pac.objID = ID;
            pac.icon = 1056;
            pac.title = "Genera";
            dictionary.Add(pac.title, pac);

            return dictionary;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            // The action number is mapped back to a key through a fresh getCommands call, so
            // Genera must keep its title for this match to succeed; every other action goes to the
            // base class.
            if (component.getCommandKey(getCommands(),action).Equals("Genera"))
            {
                profilo = null;
                genera(sender);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Creates an element of the class matching tipo, named after tratto. The typology is
        /// applied only when it is non-empty and the component can resolve it.
        /// </summary>
        private zenlelixEMTrasporto getElem(point3D [] coords, string tratto, string tipologia)
        {
            zenlelixEMTrasporto em = null;
            if(tipo == 1) em = zenlelixCollettoreScarico.add(component,tratto, coords);
            if(tipo == 2) em = zenlelixCondotta.add(component,tratto, coords);
            if(tipo == 3) em = zenlelixCanale.add(component,tratto, coords);

            if(!tipologia.Equals("") && !Equals(component.getTipologia(tipologia, true), null))
                em.setVar("Tipologia",tipologia);

            return em;
        }

        public void genera (object sender)
        {
            zenlelixObject [] obj_list = component.getObjectsFS(618,"","Progressiva");
            // No rows returns silently, while a single row shows a message, because an element
            // needs at least two points.
            if(Equals(obj_list,null) || obj_list.Length < 1) return;    
            
            string tratto        = "";
            string tipologia     = "";
            point3D using_point  = null;
            zenlelixEMTrasporto em    = null;
            List<point3D> coords = new List<point3D>();
            List<string>  links  = new List<string>();
            zenlelixDatoProfilo dat   = null;
            
            if(obj_list.Length < 2) { zenlelixActionCommand.ShowMessage(component,this,"Impossibile generare il profilo: meno di due picchetti"); return;}

            dat = (zenlelixDatoProfilo) obj_list[0];
            em  = getElem(null, dat.Tratto, dat.Tipologia);
            if(Equals(em,null)) { zenlelixActionCommand.ShowMessage(component,this,"Impossibile generare il profilo"); return;}

            // From here on, tratto and tipologia hold the created element's name and typology, and
            // later rows are compared against them.
            tratto     = em.Nome;
            tipologia  = em.getTipologia().Nome;
            
            // i runs from 1 to the row count and reads obj_list[i-1].
            for(int i = 1; i <= obj_list.Length; i++)
            {
                double altezza  = 0.0;
                double spessore = 0.0;

                dat = (zenlelixDatoProfilo) obj_list[i-1];

                // A non-blank Tratto that differs from the current one closes the current element.
                // Unless this is the last row, the row's point is appended first, so neighbouring
                // elements share the boundary station. The coordinates are then saved, the link
                // recorded and the list cleared before the next element is created.
                if(!dat.Tratto.Equals(tratto) && !dat.Tratto.Trim().Equals(""))
                {
                    if(obj_list.Length > i)
                    {
                        using_point = new point3D(X + dat.Progressiva,Y,dat.Qt);
                        if(!Equals(em,null) && !Equals(em.Tipologia,null) && !Equals(em.getTipologia().Forma2D,null))
                        {
                            altezza  = em.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                            spessore = em.getTipologia().Forma2D.getSpessore(uSdM_L.m);
                        }
                        using_point.z = dat.Qt - (dat.Qp + altezza + spessore);
                        coords.Add(using_point);
                    }

                    em.saveCoords(0,coords.ToArray());
                    links.Add(em.getLink());
                    coords.Clear();

                    em = getElem(null, tratto, tipologia);
                }

                // The point passed to zenlelixPuntoTopografico.add is built with z equal to Qt;
                // the lowered z is computed only afterwards.
                using_point = new point3D (X + dat.Progressiva, Y, dat.Qt);
                zenlelixPuntoTopografico.add(component,"",using_point);

                if(!Equals(em,null) && !Equals(em.Tipologia,null) && !Equals(em.getTipologia().Forma2D,null))
                {
                    altezza  = em.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                    spessore = em.getTipologia().Forma2D.getSpessore(uSdM_L.m);
                }
                // The element depth is Qp plus the section height and thickness below Qt. For
                // example, Qt 100, Qp 2, altezza 0.5 and spessore 0.05 give z 97.45; without a
                // Forma2D both stay 0, giving Qt minus Qp.
                using_point.z = dat.Qt - (dat.Qp + altezza + spessore);
                coords.Add(using_point);
    
                // A blank Tratto or Tipologia cell carries the previous value forward.
                if(!dat.Tratto.Trim().Equals("")) tratto = dat.Tratto;
                if(!dat.Tipologia.Trim().Equals("")) tipologia = dat.Tipologia;
            }

            // The last element is saved only when it has at least two points.
            if(coords.Count >= 2)
            {
                em.saveCoords(0,coords.ToArray());
                links.Add(em.getLink());
            }

            string lnk_prf = "";
            // Links are joined with semicolons; for example, A and B give A;B.
            for(int i = 1; i <= links.Count; i++)
            {
                if(i > 1) lnk_prf += ";"+links[i-1];
                else      lnk_prf += links[i-1];
            }

            if(!lnk_prf.Equals(""))
            {
                // The profile receives the current tipo and Descrizione. sender must implement
                // IEdsView, or the cast throws InvalidCastException.
                profilo = zenlelixProfilo.add(component,tipo,Descrizione, lnk_prf);
                Y += 10.0;
                ((IEdsView)sender).RefreshView();
                zenlelixActionCommand.ShowMessage(component,this,"Profilo <"+profilo.Nome+"> generato con successo");
            }
        }

        [Description("Descrizione del profilo")]
        [Category("A) Generale")]
        public String Descrizione
        {
            set { setVar("Descrizione", value); }
            get { return getVarS("Descrizione"); }
        }

        [Description("Posizione di partenza del profilo coordinata X"),Category("A) Generale"), SdM(uSdM.m,uSdM.inch)]
        public double X
        {
            set { setVar("X", value); }
            get { return getVarD("X"); }
        }

        [Description("Posizione di partenza del profilo coordinata Y"),Category("A) Generale"), SdM(uSdM.m,uSdM.inch)]
        public double Y
        {
            set { setVar("Y", value); }
            get { return getVarD("Y"); }
        }

        [DisplayName("Numero di picchetti"),Description("Numero di picchetti")]
        [Category("A) Generale")]
        public int numPicchetti
        {
            // This property is read-only: it counts the rows of type 618 and returns whatever
            // setVarI gives back after storing that count.
            get
            {
                int count = component.getDataCount(618);
                return setVarI("numPicchetti", count);
            }
        }
    }
}
