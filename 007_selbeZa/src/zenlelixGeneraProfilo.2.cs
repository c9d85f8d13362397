/*
 * Builds a longitudinal profile from a document's stake data. genera fetches the type 618 objects
 * with "Progressiva" as the last argument, treats them as csiDatoProfilo and walks them in the
 * returned order, starting a new transport element each time a non-blank Tratto changes. Each
 * stake adds a topographic point and a point on the current element, placed below ground by Qp
 * plus the element shape's height and thickness. The static tipo, set by init from the document
 * extension, decides which element class is created and is passed to the csiProfilo built from the
 * semicolon-joined element links. The "Genera" command from getCommands reaches genera through
 * ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
//
namespace selbeZa
{
    public class csiGeneraProfilo : csiObject
    {
        /// <summary>
        /// Holds the last profile built by genera. It is cleared before each run and stays null
        /// when no element link was collected.
        /// </summary>
        public csiProfilo profilo = null;

        /// <summary>
        /// Generazione profilo longitudinale fognatura=1, acquedotto=2, canale=3
        /// </summary>
        public static int tipo = 2;

        public csiGeneraProfilo(csiComponent component) : base(component, 0)
        {

        }

        public csiGeneraProfilo(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit is not read, and init runs as in the two-argument constructor.
        /// </summary>
        public csiGeneraProfilo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();

            // tipo is static, so the last init of any instance decides the element class for all
            // instances. The tests are exact matches, and an extension that matches none keeps the
            // previous value, which is 2 at start.
            string ext = getExt();
            if (ext.Equals("fgn") || ext.Equals("prffgn"))
                tipo = 1;
            if (ext.Equals("acq") || ext.Equals("prfacq"))
                tipo = 2;
            if (ext.Equals("def") || ext.Equals("prfdef"))
                tipo = 3;
        }

        public override void setDefault()
        {
            base.setDefault();
            // Takes its settings from the object the component returns for this type.
            copyFrom(component.getObject(csiType()));
        }

        public override string objectName()
        {
            return "GeneraProfilo";
        }

        public override int csiType()
        {
            return (int)csiOType.GeneraProfilo;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Builds a new dictionary keyed by title on every call. "Dati" is cmd 1 and opens the
            // data view for Picchetto objects. "Genera" gets cmd 2 (the count plus one) and
            // carries this object's ID.
            Dictionary<string, csiActionCommand> ac = new Dictionary<string, csiActionCommand>();

            csiActionCommand acmd = new csiActionCommand(component, this);
            acmd.cmd = 1;
            acmd.bDataEditView = true;
            acmd.ot_type = (int)csiOType.Picchetto;
            acmd.icon = (int)csiIcon.LineG;
            acmd.title = "Dati";
            ac.Add(acmd.title, acmd);


            acmd = new csiActionCommand(component, this);
            acmd.cmd = ac.Count + 1;
            acmd.bDataEditView = true;
            acmd.bSend2obj = true;
            acmd.ot_type = csiType();
            acmd.objID = ID;
            acmd.icon = (int)csiIcon.ImportDxf;
            acmd.title = "Genera";
            ac.Add(acmd.title, acmd);
            return ac;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title through a freshly built command set.
            // Only "Genera" is handled here; "Dati" and anything else go to the base.
            string cmdKey = component.getCommandKey(getCommands(), action);
            if (cmdKey.Equals("Genera"))
            {
                profilo = null;
                genera(sender);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        csiEMTrasporto getElem(point3D[] coords, string tratto, string tipologia)
        {
            csiEMTrasporto em = null;
            // Creates an element whose class follows tipo: csiCollettoreScarico for 1, csiCondotta
            // for 2, csiCanale for 3. The element is named after tratto, and a tipologia is set
            // only when it is non-empty and the component can supply it.
            if (tipo == 1)
                em = csiCollettoreScarico.add(component, tratto, coords);
            if (tipo == 2)
                em = csiCondotta.add(component, tratto, coords);
            if (tipo == 3)
                em = csiCanale.add(component, tratto, coords);

            if (!tipologia.Equals(""))
            {
                csiTipologia o = component.getTipologia(tipologia, true);
                if (!object.Equals(o, null))
                    em.setVar("Tipologia", tipologia);
            }
            return em;
        }
        /// <summary>
        /// Genera i picchetti
        /// </summary>
        /// <param name="sender"></param>
        public void genera(object sender)
        {
            csiObject[] ac = component.getObjectsFS(618, "", "Progressiva");
            // No objects at all returns silently. A single stake is reported below, because at
            // least two are needed.
            if (ac == null || ac.Length == 0)
                return;
            string curTratto = "";
            string curTipologia = "";
            point3D p;
            csiEMTrasporto em = null;
            List<point3D> points = new List<point3D>();
            List<string> tratti = new List<string>();
            //
            csiDatoProfilo pic = null;
            if (ac.Length < 2)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile generare il profilo: meno di due picchetti");
                return;
            }
            else
            {
                pic = (csiDatoProfilo)ac[0];
                // The first element takes the first stake's Tratto and Tipologia. curTratto and
                // curTipologia then hold the created element's own name and tipologia name, which
                // the loop compares against.
                em = getElem(null, pic.Tratto, pic.Tipologia);
                if (em == null)
                {
                    csiActionCommand.ShowMessage(component, this, "Impossibile generare il profilo");
                    return;
                }
                curTratto = em.Nome;
                curTipologia = em.getTipologia().Nome;
            }
            //
            for (int n = 1; n <= ac.Length; n++)
            {
                // Both values are reset for each stake, so an element without a tipologia or a 2D
                // shape contributes 0 to the depth.
                double altezza = 0, spessore = 0;
                pic = (csiDatoProfilo)ac[n - 1];
                // A non-blank Tratto that differs from the current one closes the current element.
                // Unless this is the last stake, the element also gets a point at this stake, so
                // consecutive elements share their boundary point. The points are then saved, the
                // link recorded and the list emptied before a new element starts.
                if (!pic.Tratto.Equals(curTratto) && !pic.Tratto.Trim().Equals(""))
                {
                    if (ac.Length > n)
                    {
                        p = new point3D(X + pic.Progressiva, Y, pic.Qt);
                        if (!object.Equals(em, null) && object.Equals(em.Tipologia, null) == false && object.Equals(em.getTipologia().Forma2D, null) == false)
                        {
                            altezza = em.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                            spessore = em.getTipologia().Forma2D.getSpessore(uSdM_L.m);
                        }
                        // The point lies below ground by Qp plus the shape's height and thickness.
                        // For example, Qt 100, Qp 2, height 0.5 and thickness 0.1 give z = 100 -
                        // 2.6 = 97.4.
                        p.z = pic.Qt - (pic.Qp + altezza + spessore);
                        points.Add(p);
                    }
                    em.saveCoords(0, points.ToArray());
                    tratti.Add(em.getLink());
                    //
                    points.Clear();
                    em = getElem(null, curTratto, curTipologia);
                }

                p = new point3D(X + pic.Progressiva, Y, pic.Qt);
                // The topographic point is added while p still has z equal to Qt.
                csiPuntoTopografico.add(component, "", p);
                if (!object.Equals(em, null) && object.Equals(em.Tipologia, null) == false && object.Equals(em.getTipologia().Forma2D, null) == false)
                {
                    altezza = em.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                    spessore = em.getTipologia().Forma2D.getSpessore(uSdM_L.m);
                }
                p.z = pic.Qt - (pic.Qp + altezza + spessore);
                points.Add(p);

                // A blank Tratto or Tipologia inherits the value carried from the previous stakes.
                if (!pic.Tratto.Trim().Equals(""))
                    curTratto = pic.Tratto;
                if (!pic.Tipologia.Trim().Equals(""))
                    curTipologia = pic.Tipologia;
            }

            // The last element gets its coordinates and link only when it gathered at least two
            // points.
            if (points.Count >= 2)
            {
                em.saveCoords(0, points.ToArray());
                tratti.Add(em.getLink());
            }
            //

            string filter = "";
            // Joins the links with semicolons, so links "a" and "b" give "a;b".
            for (int n = 1; n <= tratti.Count; n++)
                if (n > 1)
                    filter += ";" + tratti[n - 1];
                else
                    filter += tratti[n - 1];
            //
            if (!filter.Equals(""))
            {
                // The profile is built with the current tipo and Descrizione. Y then moves up by
                // 10, so a later run starts at a different position. sender must implement
                // IEdsView, or the cast throws.
                profilo = csiProfilo.add(component, tipo, Descrizione, filter);
                Y += 10;
                ((IEdsView)sender).RefreshView();
                csiActionCommand.ShowMessage(component, this, "Profilo <" + profilo.Nome + "> generato con successo");
            }
        }

        [System.ComponentModel.Description("Descrizione del profilo")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        /// <summary>
        /// X is added to every stake's Progressiva, while Y gives all points of one run the same
        /// second coordinate.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Posizione di partenza del profilo coordinata X")]
        [System.ComponentModel.Category("A) Generale")]
        public double X
        {
            get
            {
                return getVarD("X");
            }
            set
            {
                setVar("X", value);
            }
        }

        [SdMAttribute(uSdM.m, uSdM.inch)]
        [System.ComponentModel.Description("Posizione di partenza del profilo coordinata Y")]
        [System.ComponentModel.Category("A) Generale")]
        public double Y
        {
            get
            {
                return getVarD("Y");
            }
            set
            {
                setVar("Y", value);
            }
        }

        [System.ComponentModel.DisplayName("Numero di picchetti")]
        [System.ComponentModel.Description("Numero di picchetti")]
        [System.ComponentModel.Category("A) Generale")]
        public int numPicchetti
        {
            get
            {
                // Read-only: each read counts the Picchetto data in the component and returns the
                // value given back by setVarI.
                int count = component.getDataCount((int)csiOType.Picchetto);
                return setVarI("numPicchetti", count);
            }
        }
    }
}
