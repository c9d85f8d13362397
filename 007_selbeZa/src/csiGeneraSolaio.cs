/*
 * Lays out a floor slab as a row of slab fields and reinforced-concrete beams along one axis,
 * starting from the stored point X, Y, with an optional cantilever at each end and up to five
 * spans. Its settings live in the base object's named variables and are edited in a property grid,
 * where the nested converter turns the beam, slab and direction properties into drop-down lists
 * fed from static arrays that init fills. getCommands offers Genera and Reset, and ExecuteAction
 * dispatches them. Generation resolves six beam types, shortens each span by half the shape length
 * of its bounding beams, and then moves the shared cursor xo, yo, angle forward, placing a field
 * and then a beam for each span.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
  public class csiGeneraSolaio: csiObject
  {
    /// <summary>
    /// Turns a string property into a closed drop-down. The standard values are exclusive, so only
    /// listed entries can be picked, and the list is chosen from the name of the property being
    /// edited.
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
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name == "Direzione")
          return new StandardValuesCollection(_ListofDirezione);
        if (context.PropertyDescriptor.Name == "TipoSolaio")
          return new StandardValuesCollection(_ListofTipoSolaio);
        // The prefix test lets one branch serve TipoTrave1 through TipoTrave6.
        if (context.PropertyDescriptor.Name.StartsWith("TipoTrave"))
          return new StandardValuesCollection(_ListofTipoTrave);
        // Any other property gets no list.
        return null;
      }
    }
    /// <summary>
    /// The lists are static, so every instance shares them, and each init call refreshes them for
    /// all instances.
    /// </summary>
    public static string[] _ListofDirezione = new string[] { "Orizzontale", "Verticale" };
    /// <summary>
    /// Stays null until init runs, while the TipoSolaio getter reads entry [0] as its default.
    /// </summary>
    public static string[] _ListofTipoSolaio = null;
    public static string[] _ListofTipoTrave = null;

    /// <summary>
    /// Cursor state shared by generaCarpenteria and makeLuce: xo, yo is the next placement point
    /// and angle is 0 for horizontal or 90 for vertical layouts.
    /// </summary>
    private double xo, yo, angle;

    /// <summary>
    /// This constructor uses index 0 and skips init, so the static lists are not filled through it.
    /// </summary>
    public csiGeneraSolaio(csiComponent component) : base(component, 0) { }
    public csiGeneraSolaio(csiComponent component, int index) : base(component, index) { init(); }
    public override void init()
    {
      base.init();
      // The current array is passed in and the returned one replaces it; the last two arguments
      // name the model categories that separate slab types from beam types.
      _ListofTipoSolaio = component.fillStringList(_ListofTipoSolaio, csiOT.solaio, "Nome", "Categoria", "Modelli.strutture.solai", false);
      _ListofTipoTrave = component.fillStringList(_ListofTipoTrave, csiOT.solaio, "Nome", "Categoria", "Modelli.strutture.travi", false);
    }

    /// <summary>
    /// Sets a 3 wide slab with spans of 3 and 4, then copies from the object the component returns
    /// for this type, so that object's Piano, X and Y replace the current ones.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();

      Larghezza = 3.0;
      Luce1 = 3.0; Luce2 = 4.0;

      copyFrom(component.getObject(csiType()));
    }

    public override string objectName() { return "GeneraSolaio"; }
    public const int ot_type = (int)csiOT.generaSolaio;
    public override int csiType() { return (int)csiOT.generaSolaio; }
    public override bool isSingle() { return true; }

    public override void copyFrom(csiObject csiObj)
    {
      base.copyFrom(csiObj);

      // The cast throws if the source is not a csiGeneraSolaio.
      csiGeneraSolaio obj = (csiGeneraSolaio)csiObj;

      // Beyond what the base copies, only the floor name and the start point are carried over.
      Piano = obj.Piano;
      X = obj.X;
      Y = obj.Y;
    }

    [System.ComponentModel.Description("Direzione del solaio")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string Direzione { get { return getCheckString("Direzione", _ListofDirezione[0]); } set { setVar("Direzione", value); } }
    [SdMAttribute(uSdM.m, uSdM.inch)]
    [System.ComponentModel.Description("Luce dello sbalzo a sinistra 0=non esiste")]
    [System.ComponentModel.Category("A) Generale")]
    public double SbalzoSx { get { return getVarD("SbalzoSx"); } set { setVar("SbalzoSx", value); } }
    [System.ComponentModel.DisplayName("Trave al 1° appoggio")]
    [System.ComponentModel.Description("Tipologia di trave al 1° appoggio")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string TipoTrave1 { get { return getCheckString("TipoTrave1", _ListofTipoTrave[0]); } set { setVar("TipoTrave1", value); } }
    [SdMAttribute(uSdM.m, uSdM.inch)]
    [Range("[0.5;10]")]
    [System.ComponentModel.Description("Luce della prima campata")]
    [System.ComponentModel.Category("A) Generale")]
    public double Luce1 { get { return getVarD("Luce1"); } set { setVarRange("Luce1", value); } }
    [System.ComponentModel.DisplayName("Trave al 2° appoggio")]
    [System.ComponentModel.Description("Tipologia di trave al 2° appoggio")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string TipoTrave2 { get { return getCheckString("TipoTrave2", _ListofTipoTrave[0]); } set { setVar("TipoTrave2", value); } }
    [SdMAttribute(uSdM.m, uSdM.inch)]
    [Range("[0;10]")]
    [System.ComponentModel.Description("Luce della seconda campata 0=non esiste")]
    [System.ComponentModel.Category("A) Generale")]
    public double Luce2 { get { return getVarD("Luce2"); } set { setVarRange("Luce2", value); } }
    [System.ComponentModel.DisplayName("Trave al 3° appoggio")]
    [System.ComponentModel.Description("Tipologia di trave al 3° appoggio")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string TipoTrave3 { get { return getCheckString("TipoTrave3", _ListofTipoTrave[0]); } set { setVar("TipoTrave3", value); } }
    [SdMAttribute(uSdM.m, uSdM.inch)]
    [Range("[0;10]")]
    [System.ComponentModel.Description("Luce della terza campata 0=non esiste")]
    [System.ComponentModel.Category("A) Generale")]
    public double Luce3 { get { return getVarD("Luce3"); } set { setVarRange("Luce3", value); } }
    [System.ComponentModel.DisplayName("Trave al 4° appoggio")]
    [System.ComponentModel.Description("Tipologia di trave al 4° appoggio")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string TipoTrave4 { get { return getCheckString("TipoTrave4", _ListofTipoTrave[0]); } set { setVar("TipoTrave4", value); } }
    [SdMAttribute(uSdM.m, uSdM.inch)]
    [Range("[0;10]")]
    [System.ComponentModel.Description("Luce della quarta campata 0=non esiste")]
    [System.ComponentModel.Category("A) Generale")]
    public double Luce4 { get { return getVarD("Luce4"); } set { setVarRange("Luce4", value); } }
    [System.ComponentModel.DisplayName("Trave al 5° appoggio")]
    [System.ComponentModel.Description("Tipologia di trave al 5° appoggio")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string TipoTrave5 { get { return getCheckString("TipoTrave5", _ListofTipoTrave[0]); } set { setVar("TipoTrave5", value); } }
    [SdMAttribute(uSdM.m, uSdM.inch)]
    [Range("[0;10]")]
    [System.ComponentModel.Description("Luce della quinta campata 0=non esiste")]
    [System.ComponentModel.Category("A) Generale")]
    public double Luce5 { get { return getVarD("Luce5"); } set { setVarRange("Luce5", value); } }
    [System.ComponentModel.DisplayName("Trave al 6° appoggio")]
    [System.ComponentModel.Description("Tipologia di trave al 6° appoggio")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string TipoTrave6 { get { return getCheckString("TipoTrave6", _ListofTipoTrave[0]); } set { setVar("TipoTrave6", value); } }
    [SdMAttribute(uSdM.m, uSdM.inch)]
    [System.ComponentModel.Description("Luce dello sbalzo a destra 0=non esiste")]
    [System.ComponentModel.Category("A) Generale")]
    public double SbalzoDx { get { return getVarD("SbalzoDx"); } set { setVar("SbalzoDx", value); } }
    [System.ComponentModel.Description("Tipologia di solaio")]
    [System.ComponentModel.Category("A) Generale")]
    [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
    public string TipoSolaio { get { return getCheckString("TipoSolaio", _ListofTipoSolaio[0]); } set { setVar("TipoSolaio", value); } }
    [SdMAttribute(uSdM.m, uSdM.inch)]
    [System.ComponentModel.Description("Larghezza del solaio")]
    [System.ComponentModel.Category("A) Generale")]
    public double Larghezza { get { return getVarD("Larghezza"); } set { setVar("Larghezza", value); } }

    /// <summary>
    /// Hidden from the grid; every field and beam this object creates is assigned to this floor.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string Piano { get { return getVarS("Piano"); } set { setVar("Piano", value); } }
    [System.ComponentModel.Browsable(false)]
    public double X { get { return getVarD("X"); } set { setVar("X", value); } }
    [System.ComponentModel.Browsable(false)]
    public double Y { get { return getVarD("Y"); } set { setVar("Y", value); } }
    /// <summary>
    /// Identifies the view that is regenerated after Genera.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public int Vista { get { return getVarI("Vista"); } set { setVar("Vista", value); } }

    /// <summary>
    /// Builds two commands that differ only in action code, icon and title. The dictionary is keyed
    /// by title, so the titles must stay distinct or Add throws.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      var actions = new Dictionary<string, csiActionCommand>();

      var cmd = new csiActionCommand(component, this);
      cmd.bSend2obj = true;
      cmd.cmd = (int)csiActCmd.generaSolaio;
      cmd.bDataEditView = true;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.icon = (int)csiIcon.csi_icons_cnp_c4_edit_custom_question;
      cmd.title = "Genera";
      actions.Add(cmd.title, cmd);

      cmd = new csiActionCommand(component, this);
      cmd.bSend2obj = true;
      cmd.cmd = (int)csiActCmd.generaSolaio_Reset;
      cmd.bDataEditView = true;
      cmd.ot_type = csiType();
      cmd.objID = ID;
      cmd.icon = (int)csiIcon.csi_icons_arrow_left_right;
      cmd.title = "Reset";
      actions.Add(cmd.title, cmd);

      return actions;
    }

    /// <summary>
    /// Returns true only for the two action codes this object owns, so any other action reports as
    /// not handled.
    /// </summary>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      switch (action)
      {
        case (int)csiActCmd.generaSolaio:
          {
            generaCarpenteria();
            // The view is regenerated only if the lookup returns one, and the cast assumes that
            // view is a CAD view.
            IEdsView view = component.getView(Vista);
            if (!object.Equals(view, null))
              ((IEdsCADView)view).regen();

            return true;
          }
        case (int)csiActCmd.generaSolaio_Reset:
          {
            reset();
            return true;
          }
      }
      return false;
    }

    /// <summary>
    /// Places one span: a field starting at the cursor, then the closing beam trave2 after a 0.15
    /// gap, then moves the cursor on by 0.20. For example, with a horizontal layout, xo = 10 and
    /// luce = 270, the field covers 10 to 280, the beam sits at 280.15 and the cursor ends at
    /// 280.35.
    /// </summary>
    public void makeLuce(csiTipologia trave1, double luce, csiTipologia trave2)
    {
      double delta1 = 0.30;
      double delta2 = 0.40;
      // The field's width is the slab width scaled by 100, the same scale as the spans.
      makeCampo(xo, yo, luce, Larghezza * 100.0, angle);
      if (angle == 0.0)
        xo += luce + delta1 / 2.0;
      else
        yo += luce + delta1 / 2.0;
      makeTraveCA(trave2, xo, yo, Larghezza * 100.0, angle);
      if (angle == 0.0)
        xo += delta2 / 2.0;
      else
        yo += delta2 / 2.0;
    }
    public void generaCarpenteria()
    {
      // If any of the six beam types cannot be resolved, the method returns before anything is
      // created.
      csiTipologia trave1 = component.getTipologia(TipoTrave1, true);
      csiTipologia trave2 = component.getTipologia(TipoTrave2, true);
      csiTipologia trave3 = component.getTipologia(TipoTrave3, true);
      csiTipologia trave4 = component.getTipologia(TipoTrave4, true);
      csiTipologia trave5 = component.getTipologia(TipoTrave5, true);
      csiTipologia trave6 = component.getTipologia(TipoTrave6, true);
      // Ends up as the beam closing the last span that was positive before reduction; the right
      // cantilever uses it to move the cursor.
      csiTipologia trave7 = null;
      if (object.Equals(trave1, null) || object.Equals(trave2, null) || object.Equals(trave3, null) ||
        object.Equals(trave4, null) || object.Equals(trave5, null) || object.Equals(trave6, null))
      {
        return;
      }

      // The cursor is reset from X, Y on every call, so running generation twice adds a second set
      // of objects at the same place.
      angle = 0.0;
      xo = X;
      yo = Y;
      // With no left cantilever, the cursor first moves half of beam 1's shape length along x.
      if (SbalzoSx == 0.0)
        xo += trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;

      // All lengths are scaled by 100, and the beam shape lengths are subtracted on that scale.
      double sbalzoSx = SbalzoSx * 100.0;
      double sbalzoDx = SbalzoDx * 100.0;
      double luce1 = Luce1 * 100.0;
      double luce2 = Luce2 * 100.0;
      double luce3 = Luce3 * 100.0;
      double luce4 = Luce4 * 100.0;
      double luce5 = Luce5 * 100.0;
      double larghezza = Larghezza * 100.0;

      // Both cantilevers are shortened by half of beam 1's shape length, since they end at that
      // beam's centreline.
      if (sbalzoSx > 0.0)
        sbalzoSx -= trave1.Forma2D.getLunghezza(uSdM_L.m)/ 2.0;
      if (sbalzoDx > 0.0)
        sbalzoDx -= trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;

      // The clear span is the span minus half of each bounding beam. For example, Luce1 = 3 gives
      // 300, and with two beams of length 30 this leaves 300 - 15 - 15 = 270.
      if (luce1 > 0.0)
      {
        luce1 -= trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + trave2.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        trave7 = trave2;
      }
      if (luce2 > 0.0)
      {
        luce2 -= trave2.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + trave3.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        trave7 = trave3;
      }
      if (luce3 > 0.0)
      {
        luce3 -= trave3.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + trave4.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        trave7 = trave4;
      }
      if (luce4 > 0.0)
      {
        luce4 -= trave4.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + trave5.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        trave7 = trave5;
      }
      if (luce5 > 0.0)
      {
        luce5 -= trave5.Forma2D.getLunghezza(uSdM_L.m) / 2.0 + trave6.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        trave7 = trave6;
      }

      // Only the exact string Verticale rotates the layout; any other value keeps it horizontal.
      if (Direzione.Equals("Verticale"))
        angle = 90.0;

      // A left cantilever field starts at the cursor. The cursor then moves past it plus half of
      // beam 1 to that beam's centreline, beam 1 is placed there, and the cursor moves on by the
      // other half.
      if (sbalzoSx > 0.0)
      {
        makeCampo(xo, yo, sbalzoSx, larghezza, angle);
        if (angle == 0.0)
          xo += sbalzoSx + trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        else
          yo += sbalzoSx + trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        makeTraveCA(trave1, xo, yo, larghezza, angle);
        if (angle == 0.0)
          xo += trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        else
          yo += trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
      }
      else
      {
        // With no cantilever, beam 1 is placed half its length back from the cursor, and the
        // cursor then moves forward by the same half.
        if (angle == 0.0)
          xo -= trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        else
          yo -= trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        makeTraveCA(trave1, xo, yo, larghezza, angle);
        if (angle == 0.0)
          xo += trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
        else
          yo += trave1.Forma2D.getLunghezza(uSdM_L.m) / 2.0;
      }
      // Positivity is tested again after the reduction, so a span no longer than its two beam
      // halves is skipped. Each placed span continues from the cursor, so a zero span leaves no
      // gap.
      if (luce1 > 0.0)
        makeLuce(trave1, luce1, trave2);
      if (luce2 > 0.0)
        makeLuce(trave2, luce2, trave3);
      if (luce3 > 0.0)
        makeLuce(trave3, luce3, trave4);
      if (luce4 > 0.0)
        makeLuce(trave4, luce4, trave5);
      if (luce5 > 0.0)
        makeLuce(trave5, luce5, trave6);
      // The right cantilever gets a field but no closing beam.
      if (sbalzoDx > 0.0)
      {
        makeCampo(xo, yo, sbalzoDx, larghezza, angle);
        // This final cursor move is not read afterwards in this method.
        xo += sbalzoDx + trave7.Forma2D.getLunghezza(uSdM_L.m);
      }
    }
    /// <summary>
    /// The parameters shadow the cursor fields, so this method never moves the cursor. The four
    /// corners run counter-clockwise from the start point: at angle 0 the span runs along x and the
    /// width along y, and at 90 the two are swapped.
    /// </summary>
    public void makeCampo(double xo, double yo, double luce, double larghezza, double angle)
    {
      csiCampoSolaioLC campo = new csiCampoSolaioLC(component);
      campo.createDataRow();
      campo.setDefault();
      campo.setRotZ(angle);
      campo.Piano = Piano;
      // Looks up the slab type again for every field and stores its resolved Nome.
      campo.Tipologia = component.getTipologia(TipoSolaio, true).Nome;

      point3D[] coords = new point3D[4];
      if (angle == 0.0)
      {
        coords[0] = new point3D(xo, yo, 0);
        coords[1] = new point3D(xo + luce, yo, 0);
        coords[2] = new point3D(xo + luce, yo + larghezza, 0);
        coords[3] = new point3D(xo, yo + larghezza, 0);
      }
      else if (angle == 90.0)
      {
        coords[0] = new point3D(xo, yo, 0);
        coords[1] = new point3D(xo + larghezza, yo, 0);
        coords[2] = new point3D(xo + larghezza, yo + luce, 0);
        coords[3] = new point3D(xo, yo + luce, 0);
      }
      campo.saveCoords(0, coords);

      component.addNewObject(campo);
    }
    /// <summary>
    /// Creates a beam that starts at the given point and runs across the span direction. At angle 0
    /// its second point is lunghezza further along +y, otherwise along +x, so it spans the full
    /// slab width.
    /// </summary>
    public void makeTraveCA(csiTipologia t, double xo, double yo, double lunghezza, double angle)
    {
      csiTraveCA trave = new csiTraveCA(component);
      trave.createDataRow();
      trave.setDefault();
      trave.setRotZ(angle);
      trave.Piano = Piano;
      // The type and start point are written as named variables rather than through properties.
      trave.setVar("Tipologia", t.Nome);
      trave.setVar("X", xo);
      trave.setVar("Y", yo);
      if (angle == 0.0)
      {
        trave.setX2(0, xo);
        trave.setY2(0, yo + lunghezza);
      }
      else
      {
        trave.setX2(0, xo + lunghezza);
        trave.setY2(0, yo);
      }

      component.addNewObject(trave);
    }
    /// <summary>
    /// Same layout as makeTraveCA, but creates a timber beam and sets its start point through the X
    /// and Y properties.
    /// </summary>
    public void makeTraveLegno(csiTipologia t, double xo, double yo, double lunghezza, double angle)
    {
      csiTraveLegno trave = new csiTraveLegno(component);
      trave.createDataRow();
      trave.setDefault();
      trave.setRotZ(angle);
      trave.Piano = Piano;
      trave.setVar("Tipologia", t.Nome);
      trave.X = xo;
      trave.Y = yo;
      if (angle == 0.0)
      {
        trave.setX2(0, xo);
        trave.setY2(0, yo + lunghezza);
      }
      else
      {
        trave.setX2(0, xo + lunghezza);
        trave.setY2(0, yo);
      }

      component.addNewObject(trave);
    }
    /// <summary>
    /// Creates a section line whose name is S followed by its ID. Unlike the beams, it runs along
    /// the span direction: along x at angle 0 and along y otherwise.
    /// </summary>
    public void makeSezione(double xo, double yo, double lunghezza, double angle)
    {

      // Finds the floor whose Nome equals Piano; the result is cast straight to csiPiano.
      csiPiano piano = (csiPiano)component.getObject((int)csiOT.piano, "Nome", Piano);
      csiSezioneSolaioLC sezione = new csiSezioneSolaioLC(component);
      sezione.createDataRow();
      sezione.setDefault();
      sezione.Nome = "S" + sezione.ID.ToString();
      sezione.Piano = this.Piano;
      // The section is offset by the building's base point, whereas fields and beams use the raw
      // cursor coordinates.
      xo += piano.getEdificio().getBasePoint().x;
      yo += piano.getEdificio().getBasePoint().y;
      sezione.X = xo;
      sezione.Y = yo;
      if (angle == 0.0)
      {
        sezione.X2 = xo + lunghezza;
        sezione.Y2 = yo;
      }
      else
      {
        sezione.X2 = xo;
        sezione.Y2 = yo + lunghezza;
      }

      component.addNewObject(sezione);

    }
    /// <summary>
    /// Zeroes all five spans and leaves the cantilevers, width and beam types unchanged, so a
    /// following Genera places only the first beam and any cantilevers.
    /// </summary>
    public void reset()
    {
      Luce5 = Luce4 = Luce3 = Luce2 = Luce1 = 0.0;
    }
  }
}
