/*
 * Models a line segment of a distribution network that runs from an Origine element to a Recapito
 * element, both kept as link names in stored variables. Its geometry is a vertex list that
 * loadCoords caches in the coords field and saveCoords writes back. Vertical segments are drawn as
 * a point in plan view and as a line in the schema, while horizontal ones are always a line. When
 * a segment is placed, an unassigned end may attach to the nearest candidate within 1 m, taken
 * from the static lists that checkOrigini and checkRecapiti prepare. Moving a connected element
 * drags the matching end vertices through updateEstremi, and removing a segment also removes the
 * objects linked to it of the types from getTipoElementiInterni.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    //
    //  Classe base per i tratti delle reti di distribuzione
    //
    public class csiFlowSegment : csiDistributionFlowElement
    {
        /// <summary>
        /// Candidate link names for Origine, shared by every segment because the field is static;
        /// it also feeds the Origine drop-down, and entries equal to "(non assegnato)" are skipped
        /// when searching.
        /// </summary>
        public static string[] _ListofOrigini;  // link dei possibili generatori
        /// <summary>
        /// Candidate link names for Recapito, shared and used the same way as _ListofOrigini.
        /// </summary>
        public static string[] _ListofRecapiti;  // link dei possibili terminali

        /// <summary>
        /// Builds a segment at index 0 without calling init; the three-argument form calls init
        /// only when bInit is true.
        /// </summary>
        public csiFlowSegment(csiComponent component) : base(component, 0)
        { }

        public csiFlowSegment(csiComponent component, int index) : base(component, index)
        { }

        public csiFlowSegment(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
            // The candidate lists are refreshed only for a named segment; with an empty Nome, init
            // does only the base setup.
            if (Nome != "")
            {
                checkOrigini();
                checkRecapiti();
            }
        }
        
        public override void setDefault()
        {
            base.setDefault();
        }


        public override int getIcon(int mode)
        {
            return 1295;	// mode 0
        }

        public override Boolean HasEtichette()
        {
            return true;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // The tooltip lists the name, the tipologia, origin-->destination and the length in
            // the current draw mode with at most two decimals, e.g. 12.5 gives "L=12.5 m" and 12
            // gives "L=12 m".
            string _tooltip = "Diramazione " + Nome;
            _tooltip += "\r\n" + Tipologia;
            _tooltip += "\r\n" + Origine + "-->" + Recapito;
            _tooltip += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";

            return _tooltip;
        }

        //******************************************************************
        public override void copyFrom(csiObject csiObj)
        {
            // Copies the base data, then the two end links and the stored length; csiObj must be a
            // csiFlowSegment or the cast throws InvalidCastException.
            base.copyFrom(csiObj);
            csiFlowSegment obj = (csiFlowSegment)csiObj;
            Origine = obj.Origine;
            Recapito = obj.Recapito;
            lunghezza_calc = obj.lunghezza_calc;
        }

        //******************************************************************
        //		Controllo consistenza dati
        //******************************************************************
        public override csiCheck getCheck(checkMode mode)
        {
            // In verify mode the ends are tested in a fixed order, origin before destination and
            // "(non assegnato)" before existence, so the first failing rule is the one reported;
            // the base check runs only when both ends resolve.
            if (mode == checkMode.verify)
            {
                if (Origine.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Origine non assegnata");
                else if (getOrigine() == null)
                    return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
                else if (Recapito.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Recapito non assegnato");
                else if (getRecapito() == null)
                    return csiCheck.getFalse("Recapito '" + Recapito + "' inesistente!");
                else
                    return base.getCheck(mode);
            }
            else
            {
                // Other modes check only the name: on insert, a name already used by an object of
                // the same csiType is rejected, and an empty name is rejected in any of these
                // modes.
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                else if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
                else
                    return csiCheck.getTrue();
            }
        }

        //******************************************************************
        // gestione CSIDIS
        //******************************************************************
        public override string getGeometryType(string viewtype)
        {
            // A vertical segment is a line in schema and 3D but a point in plan; a horizontal one
            // is a line in all three views; any other view name yields an empty string.
            if (IsVertical())
            {
                if (viewtype.Equals("schema") || viewtype.Equals("3D"))
                    return "lineare";
                else if (viewtype.Equals("pianta"))
                    return "puntuale";
                else
                    return "";        // altre viste non gestite
            }
            else
            {
                if (viewtype.Equals("schema"))
                    return "lineare";
                else if (viewtype.Equals("pianta") || viewtype.Equals("3D"))
                    return "lineare";

                else
                    return "";        // altre viste non gestite
            }
        }

        public override string[] getHideProperties()
        {
            // Starts from the base hidden list, and rotZ is always hidden.
            List<string> hideList = new List<string>(base.getHideProperties());
            hideList.Add("rotZ");

            if (csiType() == 418 || csiType() == 420 )
                hideList.Add("Tipo");

            // A horizontal segment keeps its position in the vertex list, so the single-point X, Y
            // and Z fields are hidden; a vertical one gets a vertex per floor in plan placement,
            // so Piano is hidden instead.
            if (!IsVertical())
                hideList.AddRange(new string[] { "X", "Y", "Z" });
            else
                hideList.Add("Piano");

            return hideList.ToArray();
        }
        public override bool isInPiano(csiObject piano)
        {
            // A vertical segment counts as belonging to every Piano; a horizontal one belongs only
            // to the Piano whose Nome matches its own Piano.
            if (IsVertical()) return true;		// ALWAYS TRUE FOR VERTICAL COMPONENTS
            else return piano.getVarS("Nome").Equals(Piano);
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // In plan view a vertical segment is created as a point and a horizontal one as a
            // multi-line; in schema view it is always a multi-line; in any other mode nothing is
            // created and false is returned.
            bool r = false;
            IEdsCADView view = req.view as IEdsCADView;
            csiDrawMode mode = view.getCsiDrawMode();

            if (mode.drawmode == csiDrawMode.modePiano)
            {
                if (IsVertical())
                    r = csiRappresentazionePunto.newGraphObject(this, req);
                else
                    r = csiRappresentazioneMultiLinea.newGraphObject(this, req);
            }
            else if (mode.drawmode == csiDrawMode.modeSchema)
            {
                r = csiRappresentazioneMultiLinea.newGraphObject(this, req);
            }

                // After a successful creation, the Piano is taken from the object being drawn on
                // when its csiType is 400, a default tipologia is set if none exists, and in
                // schema mode the stored length starts at 5.
                if (r)	// if requested object created
                {
                    csiObject o = (csiObject)view.getObjectDraw();
                if (o != null && o.csiType() == 400) Piano = o.getVarS("Nome");
                if (Tipologia.Equals("")) Tipologia = getDefaultTipologia();

                if ( mode.drawmode == csiDrawMode.modeSchema)
                    lunghezza_calc = 5;
            }

            return r;
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // The vertex arrays are stored through the multi-line representation first; the Piano
            // is then derived from the object being drawn on.
            bool r = csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false );
            csiObject o = component.getDrawObject(mode.view);
            // When drawing on an installation object, the Piano is the one that selectObject finds
            // by Z against the first vertex's Y.
            if (o.isSubClassOf("selbeZa.csiImpianto"))
            {
                csiObject Piani = component.getObject((int)ot_list.Piano);
                if (Piani != null)
                {
                    csiObject pp = Piani.selectObject("Z", Y[0]);
                    if (pp != null) Piano = pp.getVarS("Nome");
                }
            }
            else if (o.csiType() == (int)ot_list.Piano)
            {
                // When drawing directly on a Piano, every cached vertex is moved to that floor's
                // quota_pc and saved, e.g. vertices at z 0 and 3 both become 12.5 for a floor at
                // quota_pc 12.5.
                Piano = o.getVarS("Nome");

                // imposto la quota di inserimento a quella del piano
                if (!Piano.Equals(""))
                {
                    csiObject oPiano = getObjPiano();
                    if (oPiano != null && coords != null)
                    {
                        double z = oPiano.getVarD("quota_pc");
                        foreach (point3D p in coords)
                            p.z = z;

                        saveCoords(mode.drawmode, coords);
                    }
                }

            }
            // Only horizontal segments try to attach unassigned ends after a successful placement;
            // in plan mode the stored length is then refreshed from the new geometry.
            if (r && !IsVertical()) updateConnessioni(mode);
            if (mode.drawmode == csiDrawMode.modePiano) lunghezza_calc = getLunghezza(mode.drawmode);
            return r;
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            // Single-point placement sets X and Y and then the Piano; it always reports success.
            csiObject o = component.getDrawObject(mode.view);	// oggetto grafico selezionato
            csiRifInfo rif = getRif(o);					// trovo i riferimenti dell'oggetto selezionato
            setX(mode.drawmode, X);							// imposto le coordinate X e Y
            setY(mode.drawmode, Y);

            if (mode.drawmode == csiDrawMode.modeSchema)
            {
                // In schema mode the Piano is the one that selectObject finds by Z against the
                // given Y.
                csiObject Piani = component.getObject((int)ot_list.Piano);
                if (Piani != null)
                {
                    csiObject pp = Piani.selectObject("Z", Y);
                    if (pp != null) Piano = pp.getVarS("Nome");
                }
            }

            else if (mode.drawmode == csiDrawMode.modePiano)
            {
                if (o.csiType() == (int)ot_list.Piano) Piano = o.getVarS("Nome");

                if (IsVertical()) // devo salvare anche le coordinate di inizio
                {
                    // For a vertical segment in plan, the stored vertices are one per floor at the
                    // same X and Y.
                    coords = loadCoords(mode.drawmode);

                    // With fewer than two vertices, a new list is built with one point per Piano
                    // at that floor's quota_pc, e.g. three floors give three points stacked at X,
                    // Y; otherwise the existing vertices only move to the new X and Y and keep
                    // their z.
                    if (coords == null || coords.Length < 2)
                    {
                        List<point3D> pp = new List<point3D>();
                        csiObject[] ps = component.getObjects((int)ot_list.Piano);
                        foreach (csiObject p in ps)
                            pp.Add(new point3D(X, Y, p.getVarD("quota_pc")));

                        saveCoords(mode.drawmode, pp.ToArray());
                    }
                    else
                    {
                        foreach (point3D p in coords)
                        {
                            p.x = X;
                            p.y = Y;
                        }
                        saveCoords(mode.drawmode, coords);
                    }
                }
            }
            return true;
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            // A vertical segment in plan moves as a point; every other case moves the multi-line
            // vertices.
            if (IsVertical() && mode.drawmode == csiDrawMode.modePiano)
                csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
            else 
                 csiRappresentazioneMultiLinea.moveLocation(this, mode, dx, dy);
        }
        public override point3D[] loadCoords(int drawmode)
        {
            // Caches the loaded vertices in coords, which updateConnessioni, createConnessioni and
            // updateEstremi read after calling this.
            coords = base.loadCoords(drawmode);
            return coords;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // The shape choice mirrors moveLocation: a point for a vertical segment in plan and a
            // multi-line otherwise; rif is not passed on.
            if (IsVertical() && mode.drawmode == csiDrawMode.modePiano)
                return csiRappresentazionePunto.getShape2D(this, mode, null);
            else
                return csiRappresentazioneMultiLinea.getShape2D(this, mode, null);
        }

        public override csiShape3D getShape3D(csiDrawMode mode,  csiRifInfo rif)
        {
            if (IsVertical() && mode.drawmode == csiDrawMode.modePiano)
                return csiRappresentazionePunto.getShape3D(this, mode, null);
            else
                return csiRappresentazioneMultiLinea.getShape3D(this, mode, null);
        }

        /// <summary>
        /// Types of objects owned by this segment that onRemoving deletes with it; this class
        /// returns an empty list.
        /// </summary>
        public virtual List<int> getTipoElementiInterni()
        {
            return new List<int>();
        }

        public virtual csiObject getImpianto()
        {
            return null;
        }

        /// <summary>
        /// Ends are attached only while at least one of them is empty or "(non assegnato)"; a null
        /// mode or fewer than two vertices leaves the links unchanged.
        /// </summary>
        public override void updateConnessioni(csiDrawMode mode)
        {
            if (mode == null) return;
            if (!(Origine.Equals("(non assegnato)") || Recapito.Equals("(non assegnato)") || Origine.Equals("") || Recapito.Equals("")))
                return;

            if (coords == null) coords = loadCoords(mode.drawmode);
            if (coords == null || coords.Length < 2) return;

            try
            {
                // The first vertex searches origins and the last vertex searches destinations,
                // each within 1 m in the plane; a null result keeps that end unassigned, and any
                // exception is swallowed, so a failed search leaves both ends as they were.
                double prec = 1;	//tolleranza di 1 m

                string lnk = "";
                csiObject parent = getParent();

                if (Origine.Equals("(non assegnato)") || Origine.Equals(""))
                {
                    point3D pt = coords[0];       // primo estremo
                    lnk = getNearestElemento(mode.drawmode, 0, pt.x, pt.y, prec);
                    if (lnk != null) setVar("Origine", lnk);
                }

                if (Recapito.Equals("(non assegnato)") || Recapito.Equals(""))
                {
                    point3D pt = coords[coords.Length - 1];      // secondo estremo
                    lnk = getNearestElemento(mode.drawmode, 1, pt.x, pt.y, prec);
                    if (lnk != null) setVar("Recapito", lnk);
                }
            }
            catch { }
 
         }

        // crea il collegamento tra gli elementi di estremità del tratto per le verifiche idrauliche
        public override void createConnessioni(csiDrawMode mode, bool bForce)
        {
            // Builds a two-point vertex list from the end elements, only in schema mode and only
            // when both ends are assigned; unless bForce is true, it also requires that no list of
            // two or more vertices exists yet.
            if (!(mode.drawmode == csiDrawMode.modeSchema)) return;		// solo per lo schema

            if (Origine.Equals("(non assegnato)") || Recapito.Equals("(non assegnato)")) return;  // errore

            if (coords == null) coords = loadCoords(mode.drawmode);
            if (bForce == false && coords != null && coords.Length >= 2) return;     // gia definito

            ICsiElementoImpianto io = getOrigine();
            ICsiElementoImpianto ir = getRecapito();
            // Both ends must resolve to existing elements, otherwise nothing is saved.
            if (io == null || ir == null) return;       // non trovato l'elemento

            csiObject oPiano = getObjPiano();
            csiDistributionFlowElement eo = io as csiDistributionFlowElement;
            csiDistributionFlowElement er = ir as csiDistributionFlowElement;

            // pp collects one point per end: a point-type end gives its own X, Y and Z, while a
            // line-type end gives the vertex that getByY finds at the floor's quota_pc within 0.1,
            // or its first vertex when none matches; a line end with fewer than two vertices
            // aborts without saving.
            List<point3D> pp = new List<point3D>();
            {
                // schema: gestisco solo le coordinate Z
                string geomType = "schema";
                if (mode.drawmode == csiDrawMode.modePiano) geomType = "pianta";
                
                // imposto le coordinate Z per l'origine
                if (eo.getGeometryType(geomType).Equals("puntuale") )
                {
                    pp.Add(new point3D(eo.getX(mode.drawmode), eo.getY(mode.drawmode), eo.getZ(mode.drawmode)));
                } 
                else if(eo.getGeometryType(geomType).Equals("lineare"))
                {
                    point3D[] pe = eo.loadCoords(mode.drawmode);
                    if (pe == null || pe.Length < 2) return;
                    point3D v = selbeZa.point3D.getByY(pe, oPiano.getVarD("quota_pc"), 0.1);
                    if (v != null)
                        pp.Add(v);
                    else
                        pp.Add(pe[0]);
                }
                // imposto le coordinate Z per il recapito
                if (er.getGeometryType(geomType).Equals("puntuale"))
                    pp.Add(new point3D(er.getX(mode.drawmode), er.getY(mode.drawmode), er.getZ(mode.drawmode)));
                else if (er.getGeometryType(geomType).Equals("lineare"))
                {
                    point3D[] pe = er.loadCoords(mode.drawmode);
                    if (pe == null || pe.Length < 2) return;
                    point3D v = selbeZa.point3D.getByY(pe, oPiano.getVarD("quota_pc"), 0.1);
                    if (v != null)
                        pp.Add(v);
                    else
                        pp.Add(pe[0]);
                }
                
            }

            // The list is saved only when both ends added a point; an end of any other geometry
            // type leaves fewer than two, and nothing is stored.
            if (pp.Count == 2)
            {
                saveCoords(mode.drawmode, pp.ToArray());
            }
        }



        //
        //  classi exstra property per definire i tipi con cui si collega il tratto
        //
        public virtual List<int> getTipiOrigine()
        {
            // Types passed to getElementoByLinkName when Origine is resolved; it is virtual, and
            // this class returns an empty list.
            return new List<int>();
        }

        public virtual List<int> getTipiRecapito()
        {
            return new List<int>();
        }



        //
        //  recupero gli elemnti di estremità
        // 
        public ICsiElementoImpianto getOrigine()
        {
            // Resolves Origine among the types from getTipiOrigine; any exception, including a
            // failed cast to ICsiElementoImpianto, yields null, which getCheck reports as a
            // missing element.
            try
            {
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(), Origine, false);
            }
            catch
            {
                return null;
            }
        }

        public ICsiElementoImpianto getRecapito()
        {
            try
            {
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito, false);
            }
            catch
            {
                return null;
            }
        }



        //
        //  ricerco i possibili startpoint end end point per la definizione degli oggetti associati
        // 
        public virtual void checkOrigini()
        {
        }

        /// <summary>
        /// Empty in this class; init and the nearest-element searches call these to fill the static
        /// candidate lists before use.
        /// </summary>
        public virtual void checkRecapiti()
        {
        }



        //
        //  permettono di richiamare la query generale per le proprietà dell'impianto
        //
        public point3D getImpiantoPoint()
        {
            return getBasePoint();
        }

        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // Returns 0 for every property name, direction and end.
            return 0;
        }



        //
        //  permetto di accedere a funzioni generiche sul tratto di impianto (VERIFICA/DIMENSIONAMENTO)
        //
        public override ICsiElementoImpianto getImpiantoNext()
        {
            // Walking forward leads to the Recapito element and walking backward to the Origine
            // element.
            return getRecapito();
        }

        public override ICsiElementoImpianto getImpiantoPrevious()
        {
            return getOrigine();
        }
       
        public double getLunghezza(csiObject piano, int pos)
        {
            // Only pos 0 gives a value: the floor's quota_pc plus h minus getZ(0), e.g. quota_pc
            // 100 and h 2 with getZ(0) of 101 give 1; any other pos gives 0.
            double quota = 0;
            if (pos == 0)
            {
                // calcolo quota altezza colonna d'acqua
                double quotaPC = this.getZ(0);
                double quotaTerreno = piano.getVarD("quota_pc") + piano.getVarD("h");
                quota = (quotaTerreno - quotaPC);
            }
            return quota;
        }

        //  ritorna l'elemento con estremito più vicino rispetto alle coordinate in base alla direzione della diramazione
        public virtual string getNearestElemento(int drawmode, int dir, double x, double y, double prec)
        {
            // Scans the candidate list for the given direction (0 for origin, 1 for destination),
            // keeps only elements whose Piano name equals this segment's, and returns the link of
            // the nearest one when its planar distance is within prec. With prec 1, candidates at
            // 0.4 m and 2.5 m give the first, while a nearest at 1.3 m gives null. Without a Piano
            // object the name to match is empty; other dir values or a null list give null.
            point3D pt = new point3D(x, y);
            double dist;
            double distFind = 1e9;
            string link = null;
            string NomePiano = "";
            csiObject[] obj = null;
            ICsiElementoImpianto elem = null;

            csiObject oPiano = getObjPiano();
            if (oPiano != null)
                NomePiano = oPiano.getVarS("Nome");

            if (dir == 0) checkOrigini();
            else if (dir == 1) checkRecapiti();     // preparo l'elenco dei possibili collegamenti

            if (dir == 0 && _ListofOrigini != null)
            {
                for (int i = 1; i <= _ListofOrigini.Length; i++)
                {
                    if (_ListofOrigini[i - 1].Equals("(non assegnato)")) continue;
                    elem = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(),
                        _ListofOrigini[i - 1], false);
                    if (elem != null && elem.getNomePiano().Equals(NomePiano))
                    {
                        dist = geometry.calcDist(pt, elem.getImpiantoPoint(drawmode));
                        if (dist < distFind)
                        {
                            distFind = dist;
                            link = elem.getLinkName();
                        }
                    }
                }
            }
            else if (dir == 1 && _ListofRecapiti != null)
            {
                for (int i = 1; i <= _ListofRecapiti.Length; i++)
                {
                    if (_ListofRecapiti[i - 1].Equals("(non assegnato)")) continue;
                    elem = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(),
                        _ListofRecapiti[i - 1], false);
                    if (elem != null && elem.getNomePiano().Equals(NomePiano))
                    {
                        dist = geometry.calcDist(pt, elem.getImpiantoPoint(drawmode));
                        if (dist < distFind)
                        {
                            distFind = dist;
                            link = elem.getLinkName();
                        }
                    }
                }
            }

            if (distFind <= prec) return link;
            else return null;
        }

        //  ritorna l'elemento con estremito più vicino rispetto alle coordinate in base alla direzione della diramazione
        public virtual string getNearest3DElemento(int dir, double x, double y, double z, double prec)
        {
            // Same search as getNearestElemento, but it measures 3D distance and always takes the
            // element's point with draw mode 1, whatever the caller's mode.
            point3D pt = new point3D(x, y, z);
            double dist;
            double distFind = 1e9;
            string link = null;
            string NomePiano = "";
            csiObject[] obj = null;
            ICsiElementoImpianto elem = null;

            csiObject oPiano = getObjPiano();
            if (oPiano != null)
                NomePiano = oPiano.getVarS("Nome");

            if (dir == 0) checkOrigini();
            else if (dir == 1) checkRecapiti();     // preparo l'elenco dei possibili collegamenti

            if (dir == 0 && _ListofOrigini != null)
            {
                for (int i = 1; i <= _ListofOrigini.Length; i++)
                {
                    if (_ListofOrigini[i - 1].Equals("(non assegnato)")) continue;
                    elem = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(),
                        _ListofOrigini[i - 1], false);
                    if (elem != null && elem.getNomePiano().Equals(NomePiano))
                    {
                        point3D ppe = elem.getImpiantoPoint(1);
                        dist = geometry.calcDist3D(pt, ppe);
                        if (dist < distFind)
                        {
                            distFind = dist;
                            link = elem.getLinkName();
                        }
                    }
                }
            }
            else if (dir == 1 && _ListofRecapiti != null)
            {
                for (int i = 1; i <= _ListofRecapiti.Length; i++)
                {
                    if (_ListofRecapiti[i - 1].Equals("(non assegnato)")) continue;
                    elem = (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(),
                        _ListofRecapiti[i - 1], false);
                    if (elem != null && elem.getNomePiano().Equals(NomePiano))
                    {
                        point3D ppe = elem.getImpiantoPoint(1);
                        dist = geometry.calcDist3D(pt, ppe);
                        if (dist < distFind)
                        {
                            distFind = dist;
                            link = elem.getLinkName();
                        }
                    }
                }
            }

            if (distFind <= prec) return link;
            else return null;
        }

        //  ritorna la quota dell'estremito in base alla direzione della diramazione
        public double getQuota(int pos)
        {
            // Looks up the object named "Piano." plus Piano; when found with the Piano type, it
            // returns its quota_pc plus getZ(0), e.g. 12 + 0.5 = 12.5, and otherwise getZ(0)
            // alone.
            csiObject oPiano = csiObjectLink.getCsiObjectByName(component, "Piano." + Piano);
            if (oPiano != null)
            {
                if (oPiano.csiType() == (int)ot_list.Piano)
                    return oPiano.getVarD("quota_pc") + getZ(0);
            }
            return getZ(0);
        }

        
        //
        //  eseguo lo spostamento degli estremi collegati
        //
        static public bool updateEstremi(csiComponent component,  csiDrawMode mode, int ot_typeDiram,
                                  csiProduct elemMove, point3D fromPt, point3D toPt)
        {
            // Shifts the connected ends of every segment of type ot_typeDiram linked to elemMove
            // by the displacement from fromPt to toPt. A segment whose Origine is elemMove moves
            // its first vertex, and one whose Recapito is elemMove moves its last vertex; each is
            // then saved and redrawn. For example, a move from (0,0) to (2,-1) adds 2 to x and -1
            // to y, and z never changes. Returns true if at least one segment changed.
            bool r = false;
            csiObject[] oo = component.getObjects(ot_typeDiram, "Origine", elemMove.getLinkName());
            csiObject[] rr = component.getObjects(ot_typeDiram, "Recapito", elemMove.getLinkName());
            if (Object.Equals(oo, null) && Object.Equals(rr, null))
                return false;

            double dx = toPt.x - fromPt.x, dy = toPt.y - fromPt.y;
            if (!Object.Equals(oo, null))
            {
                for (int i = 1; i <= oo.Length; i++)
                {
                    csiFlowSegment d = (csiFlowSegment)oo[i - 1];
                    d.loadCoords(mode.drawmode);

                    if (!Object.Equals(d.coords, null))
                    {
                        d.coords[0].x += dx;
                        d.coords[0].y += dy;

                        d.saveCoords(mode.drawmode, d.coords);
                        d.redraw(mode);
                        r = true;
                    }
                }
            }
            if (!Object.Equals(rr, null))
            {
                for (int i = 1; i <= rr.Length; i++)
                {
                    csiFlowSegment d = (csiFlowSegment)rr[i - 1];
                    d.loadCoords(mode.drawmode);

                    if (!Object.Equals(d.coords, null))
                    {

                        d.coords[d.coords.Length - 1].x += dx;
                        d.coords[d.coords.Length - 1].y += dy;

                        d.saveCoords(mode.drawmode, d.coords);
                        d.redraw(mode);
                        r = true;
                    }
                }
            }

            return r;
        }

        public virtual bool IsPressure()
        {
            return true;
        }

        public virtual bool IsVertical()
        {
            return false;
        }
        // aggancio del tratto ad un componente collegabile o svincolo di esso
        public virtual void onChangeOrigine()
        {
            // Re-anchors the first vertex on the element named by Origine, at its X and Y minus
            // the offset from getRif, and keeps the current last vertex. The list is rebuilt with
            // just these two points in plan mode before the corner vertices are recomputed. If the
            // link does not resolve, nothing changes.
            csiObject o = component.getElementoByLinkName(getTipiOrigine().ToArray(),Origine, false);
            if (Object.Equals(o, null))
                return;		// aggancio annullato

            if (Object.Equals(coords, null))
                coords = loadCoords(csiDrawMode.modePiano);	// memorizzo le coordinate attuali

            // modifico le coordinate agganciando l'estremo
            csiRifInfo rifo = getRif(o);
            point3D pt = new point3D(o.getVarD("X") - rifo.x, o.getVarD("Y") - rifo.y);
            point3D pp = new point3D(coords[coords.Length - 1].x, coords[coords.Length - 1].y);
            coords = new point3D[2];
            coords[0] = pt; coords[1] = pp;
            saveCoords(csiDrawMode.modePiano, coords);
            csiRappresentazioneMultiLinea.expandVertex(this);          // ricalcolo vertici spigoli
        }

        public virtual void onChangeRecapito()
        {
            // Mirror of onChangeOrigine: it keeps the first vertex and moves the last one onto the
            // Recapito element.
            csiObject o = component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito, false);
            if (Object.Equals(o, null))
                return;     // aggancio annullato 

            if (Object.Equals(coords, null))
                coords = loadCoords(csiDrawMode.modePiano);   // memorizzo le coordinate attuali

            // modifico le coordinate agganciando l'estremo
            csiRifInfo rifo = getRif(o);
            point3D pt = new point3D(coords[0].x, coords[0].y);
            point3D pp = new point3D(o.getVarD("X") - rifo.x, o.getVarD("Y") - rifo.y);
            coords = new point3D[2];
            coords[0] = pt; coords[1] = pp;
            saveCoords(csiDrawMode.modePiano, coords);
            csiRappresentazioneMultiLinea.expandVertex(this);          // ricalcolo vertici spigoli
        }


        public override int onRemoving()
        {
            // Sums the counts returned by removeObject over every object of each internal type
            // whose Link equals this segment's link.
            int r = 0;
            foreach (int listName in getTipoElementiInterni())
            {
                csiObject[] elem = component.getObjects(listName, "Link", getLink());// rimuovo i nodi collegati alla rete
                if (!Object.Equals(elem, null))
                {
                    foreach (csiObject o in elem)
                        r += component.removeObject(o.csiType(), o.ID);
                }
            }
            return r;
        }

        public override void onPasteClipboard()
        {
            // svincolo dagli estremi
            Origine = "";
            Recapito = "";
            // Both ends are cleared so a pasted copy is not tied to the source's elements;
            // updateConnessioni returns at once for a null mode, so no reattachment happens here.
            updateConnessioni(null);
        }

        // ******************* PROEPRTIES *****************
        // deifinisce il campo per l'aggiornamento a tendina dell'origine e del recapito
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true from both of these makes the property editor offer a drop-down
            /// limited to the listed values.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// The list depends on the property being edited: Recapito and Origine use the shared
            /// static candidate lists, Tipo uses _ListofTipo, and any other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(_ListofRecapiti);
                else if (context.PropertyDescriptor.Name.Equals("Origine"))
                    return new StandardValuesCollection(_ListofOrigini);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }


        // ================== PROPERTIES ================== 

        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Diametro nominale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DN
        {
            // Reading DN stores the tipologia's DN parameter through setVarD, or 0 when there is
            // no tipologia, and returns what that call returns.
            get
            {
                csiTipologia tp = getTipologia();
                if(!Object.Equals(tp, null))
                    return setVarD("DN", tp.getParameter("DN"));
                return setVarD("DN", 0);
            }
        }

        /// <summary>
        /// Only shapes whose Forma2D.Tipo starts with "Circolare" or "Coassiale" give a diameter in
        /// mm, which is also stored; any other shape or a missing tipologia returns 0 and leaves
        /// the stored value unchanged.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro esterno")]
        [Description("Diametro")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double diametro
        {
            get
            {
                csiTipologia tinfo = getTipologia();
                if(!Object.Equals(tinfo, null))
                {
                    if (tinfo.Forma2D.Tipo.StartsWith("Circolare") || tinfo.Forma2D.Tipo.StartsWith("Coassiale"))
                    {
                        double d = tinfo.Forma2D.getDiametro(uSdM_L.mm);
                        setVar("diametro", d);
                        return d;
                    }
                    return 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Same rule as diametro, but it uses the inner diameter and stores it as diametro_interno.
        /// </summary>
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro interno")]
        [Description("Diametro")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double diametro_interno
        {
            get
            {
                csiTipologia tinfo = getTipologia();
                if(!Object.Equals(tinfo, null))
                {
                    if (tinfo.Forma2D.Tipo.StartsWith("Circolare") || tinfo.Forma2D.Tipo.StartsWith("Coassiale"))
                    {
                        double d = tinfo.Forma2D.getDiametroInterno(uSdM_L.mm);
                        setVar("diametro_interno", d);
                        return d;
                    }
                    return 0;
                }
                return 0;
            }
        }

        // LUNGHEZZA TRATTO 
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("D) Calcolo")]
        public double lunghezza_calc
        {
            // The stored length is set to 5 on creation in schema mode, refreshed from the
            // geometry on plan placement and copied by copyFrom.
            get
            {
                return getVarD("lunghezza_calc");
            }
            set
            {
                setVar("lunghezza_calc", value);
            }
        }

        // caratteristiche generali del tratto di impianto
        [Description("Verifica")]
        [Category("D) Calcolo")]
        public string Verifica
        {
            // Read-only view of the stored Verifica text.
            get
            {
                return getVarS("Verifica");
            }
        }


        // definiscono l'origine e il recapito del tratto di impianto
        [Description("Origine del tratto")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            // Link name of the start element; updateConnessioni treats both "(non assegnato)" and
            // the empty string as unassigned, while getCheck names "(non assegnato)" explicitly
            // and requires any other value to resolve through getOrigine.
            get
            {
                string str = getVarS("Origine");
                return str;
            }
            // aggancio del tratto al componente da linkare
            set
            {
                setVar("Origine", value);
            }
        }

        /// <summary>
        /// Link name of the end element, handled the same way as Origine but resolved through
        /// getRecapito.
        /// </summary>
        [Description("Recapito del tratto")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                string str = getVarS("Recapito");
                return str;
            }
            // aggancio del tratto al componente da linkare
            set
            {
                setVar("Recapito", value);
            }

        }



        /// <summary>
        /// Read-only stored velocity.
        /// </summary>
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get
            {
                return getVarD("V");
            }
        }
    }
}
