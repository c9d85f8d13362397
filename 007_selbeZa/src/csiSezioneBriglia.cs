/*
 * Models one cross-section object whose dimensions are kept as named values through the base
 * class's getVar/setVar store and are grouped for a property grid by category, display name and
 * unit attributes. The static add builds and registers a new instance, and copyFrom clones one
 * while keeping names distinct within a component. drawSezione reads the stored dimensions and
 * draws the section into a CAD view: crest and base lines, a dashed stepped outline for each
 * level, a blue foundation rectangle and a green notch. draw calls it only in Calc draw mode, on
 * the object's own layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
   public class csiSezioneBriglia : csiObject, ISezioneEMTrasporto
   {
      /// <summary>
      /// The letter prefixes make the four categories appear in this order when they are listed
      /// alphabetically.
      /// </summary>
      const string catGenerale = "A) Generale";
      const string catCorpo = "B) Corpo";
      const string catGaveta = "C) Gaveta";
      const string catFondazione = "D) Fondazione";
      /// <summary>
      /// This overload never calls init, unlike the index overload, which always does; the third
      /// overload lets the caller choose.
      /// </summary>
      public csiSezioneBriglia(csiComponent component) : base(component)
      { }
      public csiSezioneBriglia(csiComponent component, int index) : base(component, index)
      { init(); }
      public csiSezioneBriglia(csiComponent component, int index, bool bInit) : base(component, index)
      { if (bInit) init(); }
      public override void setDefault()
      {
         base.setDefault();
      }
      public override void init()
      {
         base.init();
      }
		public override string objectName()
		{
         return "SezioneBriglia";
      }
		public override string objectListName()
		{
         return "Briglie";
      }
      public override int csiType()
		{
         return (int)csiMetaType.SezioneBriglie;
      }
      public override int getIcon(int mode)
      {
         return (int)iconType.StrutturaBetonCarp;
      }
      public override csiCheck getCheck(csiObject.checkMode mode)
      {
         return csiCheck.getTrue();
      }

      public void setLink(string Link, string LinkPos)
      {
        this.Link = Link;
        this.LinkPos = LinkPos;
      }

      /// <summary>
      /// The cast throws InvalidCastException if csiObj is another type. Within the same component
      /// the copy takes a new name built from the source name plus "_", so the two never share a
      /// name; across components the name is kept as is.
      /// </summary>
      public override void copyFrom(csiObject csiObj)
      {
         base.copyFrom(csiObj);
         csiSezioneBriglia Sagoma = (csiSezioneBriglia)csiObj;
         if (component == csiObj.component)
            Nome = component.getNextName(csiType(), Sagoma.Nome + "_");
         else
            Nome = Sagoma.Nome;
      }

      /// <summary>
      /// Order matters: the data row is created before the defaults and the name are set, and the
      /// object is registered with the component only once it has its name.
      /// </summary>
      public static csiSezioneBriglia add(csiComponent component)
      {
         csiSezioneBriglia briglia = new csiSezioneBriglia(component);
         briglia.createDataRow();
         briglia.setDefault();
         briglia.Nome = component.getNextName(briglia.csiType(),"");
         component.addNewObject(briglia);
         return briglia;
      }

      /// <summary>
      /// Returns a single Draw command, keyed by its title "Disegna", and flagged to show in data
      /// list views.
      /// </summary>
      public override Dictionary<string, csiActionCommand> getCommands()
      {
         Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
         csiActionCommand cmd = null;
         cmd = new csiActionCommand(this.component, this);
         cmd.cmd = (int)cmdType.Draw;
         cmd.ot_type = csiType();
         cmd.objID = this.ID;
         cmd.title = "Disegna";
         cmd.icon = (int)iconType.Sezione;
         cmd.bDataListView = true;
         cmds.Add(cmd.title, cmd);
         return cmds;
      }
      public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
      {
         string cmd = this.component.getCommandKey(this.getCommands(), action);
         return base.ExecuteAction(sender, action, param1, param2, param3);
      }

      public point2D[] calcSagoma(double Qp, point2D[] terreno)
      {
         List<point2D> p = new List<point2D>();
         p = new List<point2D>(point2D.removeDuplicate(p.ToArray()));
         return p.ToArray();
      }
      public double getLarghezza()
      {
         double minX = 1000, maxX = -1000.0;
         return (maxX - minX);
      }

      public point2D[] drawSezione(csiDrawMode mode, double Prog, csiRifInfo rif, double Qp, point2D[] terreno, bool bSagoma)
      {
         List<point2D> profiles = new List<point2D>();
         IEdsCADView view = mode.cadView();
         // bordo is the overhang on each side of the crest beyond the foundation width. For
         // example Larghezza 10 and Base 6 give 2, so the crest runs from -2 to 8.
         double bordo = (Larghezza - Base)/2.0;
         // Each level drops Altezza/Livelli, while its horizontal step is Altezza/(Livelli+1). For
         // Altezza 3 and Livelli 3 these are 1 and 0.75. With Livelli 0 the double division raises
         // no exception and both loops below draw nothing.
         double deltaLivello = Math.Round(Altezza/Livelli,3);
         double deltaLivelloInt = Math.Round(Altezza/(Livelli+1),2);
         view.setGlobal(rif);
         //Altezza e Base
         view.addLine(-bordo, Altezza, Base+bordo,Altezza);
         view.addLine(0, 0, Base, 0);
         //Tacche livelli
         view.setPenStyle(PenStyle.dash);
         // The first loop draws the vertical risers of each step, mirrored on both sides. With the
         // numbers above, level 1 on the left drops from y 3 to 2 at x -2.
         for (int i = 1; i <= Livelli; i++)
         {
            view.addLine(-bordo+(i-1)* deltaLivelloInt, Altezza-(i-1)*deltaLivello, -bordo + (i - 1) * deltaLivelloInt, Altezza - (i ) * deltaLivello);
            view.addLine(Base + bordo - (i - 1) * deltaLivelloInt, Altezza - (i - 1) * deltaLivello, Base + bordo - (i - 1) * deltaLivelloInt, Altezza - (i) * deltaLivello);
         }
         // The second loop draws the treads that join the risers. On the left, level 1 runs from x
         // -2 to -1.25 at y 2.
         for (int i = 1; i <= Livelli; i++)
         {
            view.addLine(-bordo + (i - 1) * deltaLivelloInt, Altezza - (i ) * deltaLivello, -bordo + (i) * deltaLivelloInt, Altezza - (i) * deltaLivello);
            view.addLine(Base + bordo - (i -1) * deltaLivelloInt, Altezza - (i ) * deltaLivello, Base + bordo - (i) * deltaLivelloInt, Altezza - (i ) * deltaLivello);
         }
         view.setPenStyle(PenStyle.solid);
         // Blue rectangle from origin 0, -Spessore with Base and Spessore as its other values,
         // placing the foundation under the base line y = 0.
         view.addRectangle(csiColor.blue,"//",0,-Spessore,Base,Spessore,0);
         view.setColor(csiColor.green);
         // xmed is the left end of the notch floor, centred on the foundation width. yBase puts
         // that floor AltGaveta below the crest.
         double xmed = Base / 2.0-LargGaveta/2.0;
         double yBase=Altezza- AltGaveta;
         view.addLine(xmed, yBase, xmed + LargGaveta, yBase);
         // The sides slope outward by InclGaveta per metre of height and reach the crest. Base 6,
         // LargGaveta 2, AltGaveta 1 and InclGaveta 0.5 give a floor from 2 to 4 at y 2 and sides
         // ending at 1.5 and 4.5 at y 3.
         view.addLine(xmed, yBase, xmed - InclGaveta*AltGaveta, yBase + AltGaveta);
         view.addLine(xmed + LargGaveta, yBase, xmed + LargGaveta + InclGaveta * AltGaveta, yBase + AltGaveta);
         view.setColor(csiColor.foreground);
         // Sets the view's global reference back to fixed values so later drawing is not placed
         // relative to rif.
         view.setGlobal(0, 0, 1, 0);
         return point2D.removeDuplicate(profiles.ToArray());
      }

      public override void draw(csiDrawMode mode)
      {
         IEdsCADView view = mode.cadView();
         csiObject drawObj = component.getDrawObject(mode.view);
         // The layer is added and made current, and the previous layer is restored at the end, so
         // the caller's current layer is unchanged afterwards.
         mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
         string oldLayer = mode.view.changeLayer(this.getLayerName(mode));
         // Only the Calc draw mode draws anything. It draws the section at progressive 0 with a
         // fixed reference and no terrain.
         if (mode.drawmode == (int)csiDrawModeType.Calc)
         {
            point2D[] terreno =new point2D[2];
            terreno[0] = new point2D(-3000.0, 0.0);
            terreno[1] = new point2D(+3000.0, 0.0);
            point2D[] profili=drawSezione(mode, 0, new csiRifInfo(0,0,0,1,0),0,null,false);
         }
         mode.view.changeLayer(oldLayer);
      }


      /// <summary>
      /// Hidden from the property grid; it is set together with Link through setLink.
      /// </summary>
      [Browsable(false)]
      public string LinkPos
      {
        get { return (this.getVarS("LinkPos")); }
        set { this.setVar("LinkPos", value); }
      }
      [CategoryAttribute(catGenerale),
      DescriptionAttribute("Nome della sezione")]
      public string Nome
      {
         get { return (this.getVarS("Nome")); }
         set { this.setVar("Nome", value); }
      }


      [CategoryAttribute(catCorpo), SdMAttribute(uSdM.m,uSdM.m),DisplayName("Larghezza"),
      DescriptionAttribute("Larghezza massima della briglia")]
      public double Larghezza
      {
         get { return (this.getVarD("Larghezza")); }
         set { this.setVar("Larghezza", value); }
      }
      [CategoryAttribute(catCorpo), SdMAttribute(uSdM.m,uSdM.m),
      DisplayName("Altezza"),
      DescriptionAttribute("Altezza massima della briglia")]
      public double Altezza
      {
         get { return (this.getVarD("Altezza")); }
         set { this.setVar("Altezza", value); }
      }
      [CategoryAttribute(catCorpo),
      DisplayName("Numero di livelli"),
      DescriptionAttribute("Numero di livelli della briglia")]
      public int Livelli
      {
         get { return (this.getVarI("Livelli")); }
         set { this.setVar("Livelli", value); }
      }

      [CategoryAttribute(catFondazione),SdMAttribute(uSdM.m, uSdM.m),
       DisplayName("Base"),
       DescriptionAttribute("Larghezza di base della fondazione")]
      public double Base
      {
        get { return (this.getVarD("Base")); }
        set { this.setVar("Base", value); }
      }

      [CategoryAttribute(catFondazione), SdMAttribute(uSdM.m, uSdM.m),
        DisplayName("Spessore"),
        DescriptionAttribute("Spessore della fondazione")]
      public double Spessore
      {
        get { return (this.getVarD("Spessore")); }
        set { this.setVar("Spessore", value); }
      }
      [CategoryAttribute(catGaveta),SdMAttribute(uSdM.m,uSdM.m),
       DisplayName("Larghezza"),
       DescriptionAttribute("Larghezza della gaveta")]
      public double LargGaveta
      {
        get { return (this.getVarD("LargGaveta")); }
        set { this.setVar("LargGaveta", value); }
      }
      [CategoryAttribute(catGaveta), SdMAttribute(uSdM.m, uSdM.m),
      DisplayName("Altezza"),
      DescriptionAttribute("Altezza della gaveta")]
      public double AltGaveta
      {
        get { return (this.getVarD("AltGaveta")); }
        set { this.setVar("AltGaveta", value); }
      }

      [CategoryAttribute(catGaveta),
      DisplayName("Inclinazione"),
      DescriptionAttribute("Inclinazione sponde della gaveta [m/m]")]
      public double InclGaveta
      {
        get { return (this.getVarD("InclGaveta")); }
        set { this.setVar("InclGaveta", value); }
      }
   }


}
