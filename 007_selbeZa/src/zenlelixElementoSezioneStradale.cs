/*
 * Models one element of a road cross section, whose type is one of the names in _ListofTipo. Its
 * values live in named variables that are read and written through getVar and setVar. The static
 * add creates the data row, applies defaults, sets the linked section, type, position, size, slope
 * and optional outline, and then registers the object with the component. The outline is kept as
 * point3D coordinates at slot 0, and a default rectangle is written the first time it is read
 * empty. getCommands builds titled menu entries, and ExecuteAction maps them back to a redraw or
 * to a 0.1 nudge of X or Y; any other command goes to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixElementoSezioneStradale : zenlelixObject
    {
        /// <summary>
        /// Choices offered for Tipo in the property grid; the first entry, corsia, is the fallback
        /// the Tipo getter passes to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = { "corsia", "banchina", "marciapiede", "spartitraffico", "cordolo", "cunetta", "canaletta", "muro", "scarpata"};
        /// <summary>
        /// Choices for Direzione served by objStringConverter, although the Direzione getter
        /// derives its value from the sign of X.
        /// </summary>
        public static string[] _ListofDirezione = { "destra", "sinistra"};

        /// <summary>
        /// Builds the object without calling init, so the Link fallback is not applied; the
        /// index-taking constructors call init, the third one only when bInit is true.
        /// </summary>
        public zenlelixElementoSezioneStradale(zenlelixComponent component) : base(component) { }

        public zenlelixElementoSezioneStradale(zenlelixComponent component, int index) : base(component, index){ init(); }
        public zenlelixElementoSezioneStradale(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Asks the component for the next free Pos value of this object type and converts it
            // to a 16-bit integer, so each new element takes the next position in order.
            Pos = Convert.ToInt16(component.getNextName(zenlelixType(), "Pos", ""));
        }

        public override void init()
        {
            base.init();

            // An element with no Link gets the shared static link_sezione, which is an empty
            // string until some code assigns it.
            if (Link.Equals("")) Link = link_sezione;
        }

        #region informazioni specifiche dell'oggetto

        /// <summary>
        /// Tipo drives both getHideProperties and getCommands; objStringConverter limits edits to
        /// the _ListofTipo values.
        /// </summary>
        [Description("Tipo"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), Refresh(true, false, false)]
        public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }

        /// <summary>
        /// Shared by every instance; init uses it as the default Link.
        /// </summary>
        public static string link_sezione = "";
        /// <summary>
        /// Read-only: a negative X gives sinistra, and any other X, including zero, gives destra;
        /// the chosen value passes through setVarS before it is returned. For example, X = -1.75
        /// yields sinistra.
        /// </summary>
        [Description("Direzione"), Category("A) Generale")]
        public string Direzione { get { if (X < 0) return setVarS("Direzione", "sinistra"); else return setVarS("Direzione", "destra"); } }

        /// <summary>
        /// Horizontal position; the Sinistra and Destra commands shift it by 0.1, and its sign
        /// decides Direzione.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft), Description("Coordinata X"), Category("B) Posizione"), TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double X { get { return getVarD("X"); } set { setVar("X", value); } }

        [SdMAttribute(uSdM.m, uSdM.ft), Description("Coordinata Y"), Category("B) Posizione"), TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }

        [SdMAttribute(uSdM.m, uSdM.m), DisplayName("Lunghezza"), Description("Lunghezza dell'elemento"), Category("A) Generale")]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }

        [SdMAttribute(uSdM.m, uSdM.m), DisplayName("Altezza"), Description("Altezza dell'elemento"), Category("A) Generale")]
        public double Altezza { get { return getVarD("Altezza"); } set { setVar("Altezza", value); } }

        /// <summary>
        /// Slope as a percentage; getTooltip prints it followed by a percent sign.
        /// </summary>
        [DisplayName("Pendenza"), Description("Pendenza dell'elemento %"), Category("A) Generale")]
        public double Pendenza { get { return getVarD("Pendenza"); } set { setVar("Pendenza", value); } }

        /// <summary>
        /// Outline stored at coordinate slot 0. When the stored value is empty or "0", the getter
        /// first writes a 1000 by 1000 rectangle through setGeomRectangle, so it returns four
        /// points rather than nothing; the setter replaces the stored outline.
        /// </summary>
        [Extended(true)]
        [Description("Geometria"), Category("D) Calcolo"), Editor(typeof(pellelixCoordsEditor), typeof(UITypeEditor)), Position(0, 1)]
        public point3D[] Geometria
        { 
            get 
            {
                String s = getVarS("Geometria");
                if (s.Equals("") || s.Equals("0"))
                    setGeomRectangle(1000, 1000);

                return loadCoords(0); 
            } 
            set { saveCoords(0, value); }
        }

        /// <summary>
        /// Holds the last array built by setGeomLine or setGeomRectangle, which also save it to
        /// slot 0; Geometria reads from storage, not from this field.
        /// </summary>
        public point3D[] coords;

        /// <summary>
        /// Replaces the outline with a two-point segment from (x1, y1) to (x2, y2).
        /// </summary>
        public void setGeomLine(double x1, double y1, double x2, double y2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(x1, y1);
            coords[1] = new point3D(x2, y2);
            saveCoords(0, coords);
        }

        /// <summary>
        /// Replaces the outline with an Lx by Ly rectangle at the origin, with corners in the order
        /// (0,0), (Lx,0), (Lx,Ly), (0,Ly) and z = 0; for Lx = 2 and Ly = 0.5 the third corner is
        /// (2, 0.5).
        /// </summary>
        public void setGeomRectangle(double Lx, double Ly)
        {
            coords = new point3D[4];
            coords[0] = new point3D(0, 0, 0);
            coords[1] = new point3D(Lx, 0, 0);
            coords[2] = new point3D(Lx, Ly, 0);
            coords[3] = new point3D(0, Ly, 0);
            saveCoords(0, coords);
        }

        #region complementari

        /// <summary>
        /// Complementary dimensions; getHideProperties shows them only for the cunetta, canaletta
        /// and cordolo types, and also hides Lc for cordolo.
        /// </summary>
        [DisplayName("Lunghezza interna"), Description("Lunghezza interna"), Category("C) Geometria")]
        public double Li { get { return getVarD("Li"); } set { setVar("Li", value); } }

        [DisplayName("Lunghezza centrale"), Description("Lunghezza centrale"), Category("C) Geometria")]
        public double Lc { get { return getVarD("Lc"); } set { setVar("Lc", value); } }

        [DisplayName("Lunghezza esterna"), Description("Lunghezza esterna"), Category("C) Geometria")]
        public double Le { get { return getVarD("Le"); } set { setVar("Le", value); } }

        [DisplayName("Profondità"), Description("Profondita"), Category("C) Geometria")]
        public double Profondità { get { return getVarD("Profondità"); } set { setVar("Profondità", value); } }


        [DisplayName("Altezza interna"), Description("Altezza interna"), Category("C) Geometria")]
        public double Hi { get { return getVarD("Hi"); } set { setVar("Hi", value); } }

        [DisplayName("Altezza esterna"), Description("Altezza esterna"), Category("C) Geometria")]
        public double He { get { return getVarD("He"); } set { setVar("He", value); } }

        [DisplayName("Ribaltata"), Description("Ribaltata"), Category("C) Geometria"), TypeConverter(typeof(pellelixBooleanConverter))]
        public bool Ribaltata { get { return getVarB("Ribaltata"); } set { setVar("Ribaltata", value); } }


        #endregion
        #endregion

        /// <summary>
        /// Type code that setDefault passes to getNextName and that every command entry carries as
        /// ot_type.
        /// </summary>
        public override int zenlelixType() { return (int)zenlelixPELLELIXType.Elemento_SezioneStradale; }

        public override string objectName() { return "ElementoSezioneStradale"; }

        public override string objectListName() { return "ElementiSezioneStradale"; }

        public override int getIcon(int mode) { return (int)zenlelixIcons.ElemSezioneStradale; }

        /// <summary>
        /// Validation always passes for this object type.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override bool isLogicPos() 
        {

            return true;
        }

        /// <summary>
        /// Builds a three-line tooltip joined by "\n\r": the section name and Tipo, then the
        /// position, then the size and slope. For example, section S1, corsia, X=1.5, Y=0, L=3.5,
        /// H=0.2, P=2 gives "S1-corsia", "X=1.5 Y=0" and "L=3.5 H=0.2 P=2%". An unresolved Link
        /// gives an empty name, so the first line starts with "-".
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string sRes = getNomeSezione() + "-" + Tipo;

            sRes += string.Format("\n\rX={0} Y={1}", X, Y);
            sRes += string.Format("\n\rL={0} H={1} P={2}%", Lunghezza, Altezza, Pendenza);

            return sRes;
        }

        /// <summary>
        /// Starts from the base list and adds the complementary geometry fields. All seven are
        /// hidden unless Tipo is one of cunetta, canaletta or cordolo, and a cordolo also hides Lc,
        /// leaving Li, Le, Profondità, Hi, He and Ribaltata visible.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hideProper = new List<string>(base.getHideProperties());  //classe ereditata

            if (!Tipo.existsString("cunetta;canaletta;cordolo"))
            {
                hideProper.AddRange(new string[] { "Li", "Lc", "Le", "Hi", "He", "Profondità", "Ribaltata" });
            }
            if (Tipo.Equals("cordolo")) 
                hideProper.Add("Lc");


            return hideProper.ToArray();
        }

        /// <summary>
        /// Dropdown converter whose standard values are exclusive, so the grid accepts only listed
        /// entries; the list depends on the property name, and any property other than Tipo or
        /// Direzione gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                }
                else if (context.PropertyDescriptor.Name.Equals("Direzione"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofDirezione);
                }

                return null;
            }
        }

        /// <summary>
        /// Creates, fills and registers a new element. The index constructor runs init, then
        /// createDataRow gives the object its storage before setDefault and the setters write to
        /// it. Link is set after setDefault, so the caller's value wins. When points is null no
        /// outline is saved, and the first read of Geometria supplies the default rectangle.
        /// addNewObject is the last step, so the object is registered only once it is fully set.
        /// </summary>
        public static zenlelixElementoSezioneStradale add(zenlelixComponent component, string Link, string Tipo, double X, double Y, double Lunghezza, double Altezza, double Pendenza, point3D[] points)
        {
            zenlelixElementoSezioneStradale newObj = new zenlelixElementoSezioneStradale(component, 0);
            newObj.createDataRow();
            newObj.setDefault();
            newObj.Link = Link;
            newObj.Tipo = Tipo;
            newObj.X = X;
            newObj.Y = Y;

            newObj.Lunghezza = Lunghezza;
            newObj.Altezza = Altezza;
            newObj.Pendenza = Pendenza;

            if (points != null)
                newObj.saveCoords(0, points);

            component.addNewObject(newObj);
            return newObj;
        }

        /// <summary>
        /// Builds the command menu keyed by title. Proprietà uses the fixed CommandProperties code,
        /// and each later entry takes collection.Count + 1: Aggiorna 2, Sposta su 3, Sposta giù 4,
        /// Sinistra 5, Destra 6, and Strati 7 only for corsia, banchina or marciapiede. Reordering
        /// the entries changes these codes.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> collection = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac = null;


            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)ActionCommandTypes.CommandProperties;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = (int)zenlelixIcons.Property;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bGISView = true;
            collection.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = collection.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Aggiorna";
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.icon = (int)zenlelixIcons.UpdateCAD;
            collection.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = collection.Count + 1;
            ac.bRefreshView = false;   //per il momento incluso nela sola cadview
            ac.bCADView = true;
            ac.icon = (int)zenlelixIcons.Upload;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Sposta su";
            ac.bGISView = true;
            collection.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = collection.Count + 1;
            ac.bRefreshView = false;   //per il momento incluso nela sola cadview
            ac.bCADView = true;
            ac.icon = (int)zenlelixIcons.Download;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Sposta giù";
            ac.bGISView = true;
            collection.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = collection.Count + 1;
            ac.bRefreshView = false;   //per il momento incluso nela sola cadview
            ac.bCADView = true;
            ac.icon = (int)zenlelixIcons.Left;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Sinistra";
            ac.bGISView = true;
            collection.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = collection.Count + 1;
            ac.bRefreshView = false;   //per il momento incluso nela sola cadview
            ac.bCADView = true;
            ac.icon = (int)zenlelixIcons.Right;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Destra";
            ac.bGISView = true;
            collection.Add(ac.title, ac);

            if (Tipo.Equals("corsia") || Tipo.Equals("banchina") || Tipo.Equals("marciapiede"))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = collection.Count + 1;
                ac.title = "Strati";
                ac.bDataEditView = true;
                ac.icon = (int)zenlelixIcons.Settings;
                collection.Add(ac.title, ac);
            }

            return collection;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Turns the action code back into a title by rebuilding the same command list, so the
            // titles in getCommands must match the comparisons below.
            String key = component.getCommandKey(getCommands(), action);

            // Aggiorna removes this object's drawing from the CAD view and asks the object the
            // view is drawing to redraw in the view's current mode. Any exception, including one
            // from a sender that is not an IPellelixCADView, is caught, and true is still
            // returned.
            if (key.StartsWith("Aggiorna"))
            {
                zenlelixDrawMode mode;
                object obj;
                IPellelixCADView cadView = null;

                try
                {
                    cadView = (sender as IPellelixCADView);
                    mode = cadView.getZenlelixDrawMode();
                    obj = cadView.getObjectDraw();
                    if (obj != null)
                    {
                        removeFromDraw(cadView);
                        (obj as zenlelixObject).redraw(mode);
                    }
                }
                catch
                {
                }
                return true;   //tutto OK
            }
            else if (key == "Sposta su" || key == "Sposta giù" || key == "Sinistra" || key == "Destra")
            {
                zenlelixDrawMode mode;
                object obj;
                IPellelixCADView cadView = null;

                try
                {
                    // Each move is 0.1 in X or Y; for example, Sposta su takes Y from 2.0 to 2.1.
                    // The coordinate changes before the view is touched, so the change is kept
                    // even when the redraw step throws and is caught.
                    Double delta = 0.1; //10 cm
                    cadView = (sender as IPellelixCADView);
                    if (key == "Sposta su") Y += delta;
                    else if (key == "Sposta giù") Y -= delta;
                    else if (key == "Sinistra") X -= delta;
                    else if (key == "Destra") X += delta;

                    mode = cadView.getZenlelixDrawMode();
                    obj = cadView.getObjectDraw();
                    if (obj != null)
                    {
                        removeFromDraw(cadView);
                        (obj as zenlelixObject).redraw(mode);
                    }
                }
                catch
                {
                }

                return true;
            }
            // Unhandled titles such as Proprietà and Strati go to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Resolves Link to the owning road section and returns its Nome, or an empty string when
        /// nothing is found.
        /// </summary>
        public String getNomeSezione()
        {
            zenlelixSezioneStradale sezione = (zenlelixSezioneStradale)(object)zenlelixObjectLink.getZenlelixObject(component, Link);
            if (sezione != null)
                return sezione.Nome;

            return "";
        }

        /// <summary>
        /// Same lookup as getNomeSezione, but returns the section object or null.
        /// </summary>
        public zenlelixSezioneStradale getSezione()
        {
            zenlelixSezioneStradale sezione = (zenlelixSezioneStradale)(object)zenlelixObjectLink.getZenlelixObject(component, Link);
            if (sezione != null)
                return sezione;
     
            return null;
        }
    }
}
