/*
 * Represents a secondary ventilation branch as a flow segment of type 421 that belongs to a floor
 * (parent type 400), related through the Piano and Nome pair. The nested converter turns Piano and
 * Vano into fixed drop-down lists taken from csiEdificio's static lists. newGraphObject prepares a
 * new record with defaults, its ID as name and the current floor, then hands it to the view with
 * command 16. draw places the pipe block at X and Y.
 */
using System;
using System.Data;

namespace selbeZa
{
  public class csiDiramazioneVentilazioneSecondaria : csiFlowSegment
  {
    public class objStringConverter : System.ComponentModel.StringConverter
    {
      public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }
      /// <summary>
      /// Because the standard values are exclusive, only listed entries can be picked; for
      /// properties other than Piano and Vano, null is returned.
      /// </summary>
      public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Piano"))
          return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
        else if (context.PropertyDescriptor.Name.Equals("Vano"))
          return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiEdificio._ListofVani);
        else
          return null;
      }
    }

    public csiDiramazioneVentilazioneSecondaria(csiComponent component) : base(component) { }
    public csiDiramazioneVentilazioneSecondaria(csiComponent component, int index) : base(component, index) { init(); }
    public override void init()
    {
      base.init();
      DataTable Piani = component.getDataTable(400);
    }
    public override void setDefault() { base.setDefault(); }
    public override string objectName() { return "DiramazioneVentilazioneSecondaria"; }
    public override string objectListName() { return "Diramazioni di Ventilazioni Secondarie"; }
    public override int csiType() { return 421; }
    public override int csiParent() { return 400; }
    public override string[] csiParentRelation() { return new string[2] { "Piano", "Nome" }; }
    /// <summary>
    /// Mode -1 gives the fill marker used by getShape2D, mode 0 gives the pipe block path, and any
    /// other mode gives an empty string.
    /// </summary>
    public override string getBlockRef(int mode)
    {
      if (mode == -1) return "VUOTO";
      else if (mode == 0) return component.getBlocksPath() + "tubaz.dwg"; 
      else return "";
    }
    public override int getIcon(int mode) { if (mode == 1) return 1020; else return 1020; }
    public override csiShape2D getShape2D(csiDrawMode mode,csiRifInfo rif)
    {
      csiShape3D.face3D fillFace = new csiShape3D.face3D();
      fillFace.fill = getBlockRef(-1);
      coords = loadCoords(mode.drawmode);
      // Each loaded coordinate becomes a face point at height 1, and the returned shape carries
      // the tooltip, type and ID.
      for (int i = 1; i <= coords.Length; i++)
      {
        fillFace.points.Add(new point3D(coords[i - 1].x, coords[i - 1].y,1));
      }
      csiShape2D sh = new csiShape2D();
      sh.tooltip = "Tubazione " + Nome;
      sh.ot_type = csiType();
      sh.objID = ID;

      return sh;
    }
    public override void draw(csiDrawMode mode)
    {
      mode.view.setTooltip("Tubazione" + ID.ToString());
      mode.view.setLink(csiType(),index);

      // The block is placed at X, Y with zero elevation, scale 0.1 in both directions and no
      // rotation.
      mode.cadView().addBlock3d(X, Y, 0,
                                getBlockRef(0),
                                0.1, 0.1,
                                0,"",false);
      mode.view.changeLayer("0");
    }
    public override bool newGraphObject(csiObject.csiNewObjectRequest req)
    {
      base.newGraphObject(req);

      csiActionCommand ac = new csiActionCommand();
      ac.cmd = 16;
      ac.target = req.view;
      // The new record is built on the type's object at index 0. A data row is created and
      // defaults are applied, then Nome is set to the ID and Piano to the Nome of the currently
      // selected floor.
      ac.csiObj = component.getObject(csiType(), 0);
      ac.csiObj.createDataRow();
      ac.csiObj.setDefault();
      ac.csiObj.setVar("Nome", ac.csiObj.getVarI("ID"));
      ac.csiObj.setVar("Piano", component.getObject(400, component.getCurrentObject(400)).getVarS("Nome"));

      ac.ot_type = csiType();
      ac.component = component;
      // A non-null result from switchCommand makes this return false; a null result returns true.
      if (!(component.switchCommand(req.view, ac) == null)) return false;
      return true;
    }		
    //Piano
    [System.ComponentModel.Description("Piano")]
    [System.ComponentModel.Category("Posizione")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    [RefKey(2, "Piano.Nome")]
    public string Piano
    {
      get
      {
        // A null stored value is returned as an empty string.
        string Value = getVarS("Piano");
        string v = "";
        if (Value != null) v = Value;
        return v;
      }
      set
      {
        setVar("Piano", value);
      }
    }
    //coordinata X
    [System.ComponentModel.Description("Coordinata X")]
    [System.ComponentModel.Category("Posizione")]
    public double X { get { return getVarD("X"); } set { setVar("X", value); } }
    // --- Y
    [System.ComponentModel.Description("Coordinata Y")]
    [System.ComponentModel.Category("Posizione")]
    public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }
    //Lunghezza
    [System.ComponentModel.Description("Lunghezza")]
    [System.ComponentModel.Category("Geometria")]
    public double Lunghezza { get { double len = getLunghezza(0);  if (len != 0) return len; else return getVarD("Lunghezza"); } set { double len = getLunghezza(0);  if (len != 0) setVar("Lunghezza", len); else setVar("Lunghezza", value); } }
  }
}
