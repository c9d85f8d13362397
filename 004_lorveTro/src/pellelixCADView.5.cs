/*
 * Implements the IEdsCADView interface for a CAD view built on the VectorDraw control, acting as
 * the bridge between the drawing and the model objects held by `component`. User commands arrive
 * as strings or object action keys and are sent to the control's command line, to the component,
 * to the object itself or to another application. Model objects and drawn figures are tied
 * together by a link string stored as the entity label ("type.ID" or "model.type.ID"), which the
 * selection, deletion and lookup methods parse back. Map tiles are read from disk into a TILES
 * layer. Shared view state such as `bCmdLoop`, `objSel`, the link fields, `viewmodes` and
 * `cUnitsConvert` is read and written across these methods.
 */
namespace lorveTro
{
   using DotNetCadControl.Enum;
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Windows.Forms;
   using VectorDraw.Geometry;
   using VectorDraw.Professional.Actions;
   using VectorDraw.Professional.ActionUtilities;
   using VectorDraw.Professional.Constants;
   using VectorDraw.Professional.Control;
   using VectorDraw.Professional.ControlObjects;
   using VectorDraw.Professional.vdCollections;
   using VectorDraw.Professional.vdFigures;
   using VectorDraw.Professional.vdObjects;
   using VectorDraw.Professional.vdPrimaries;
   using VectorDraw.Professional.Primitives;
   using VectorDraw.Professional.EventArguments;
   using VectorDraw.Professional.MemoryManagement;
   using VectorDraw.Render;
   using VectorDraw.Serialize;
   using selbeZa;
   using System.Linq;
   using VectorDraw.Professional.ActionDialogs;
   using melnoMex;

   public partial class edsCADView : IEdsCADView
   {
      #region Implementation of IEdsCADView
      /// <summary>
      /// The title is resolved to an object type through the component. An unknown title (type 0),
      /// or a type with no object at index 0, counts as enabled. Otherwise the object decides
      /// whether "Insert" is allowed under the current draw mode.
      /// </summary>
      public Boolean isEnabledChildreen(string title)
      {
         int t = component.getCsiTypeByName(title);
         if (t == 0)
            return true;
         csiObject obj = component.getObject(t, 0);
         if (obj == null)
            return true;
         return obj.isEnabledCommand("Insert", this.getCsiDrawMode());
      }

      /// <summary>
      /// Focus is taken before dispatch. Any command other than "Erase" is passed as text to the
      /// drawing control's command line.
      /// </summary>
      public void onCadCommand(string cmd)
      {
         this.setFocus();
         // Erase removes the selected objects from the model, not only their figures.
         if (cmd.Equals("Erase"))
            deleteObjects();
         else
            (this.form as frmCAD).getCsiDraw().CommandLine.ExecuteCommand(cmd);
      }

      /// <summary>
      /// Builds the command menu for an object under the current draw mode. Disabled keys and null
      /// actions are dropped, and with `bMultiple` set only actions marked `bMultipleAction`
      /// remain. Entries read "group.title" when a menu group is set, e.g. group "Edit" and title
      /// "Move" give "Edit.Move", and just the title otherwise. A null object or an empty command
      /// table gives an empty list, never null.
      /// </summary>
      public List<string> getObjectCommands(csiObject obj, Boolean bMultiple)
      {
         selbeZa.csiDrawMode drawmode = getCsiDrawMode();
         List<string> cmds = new List<string>();
         if (obj != null)
         {
            Dictionary<string, csiActionCommand> commands = obj.getCommands();
            if (commands == null || commands.Count <= 0)
                 return cmds;
            foreach (string key in commands.Keys)
            {
               if (!obj.isEnabledCommand(key, drawmode))
                  continue;
               csiActionCommand action = null;
               // The key comes from the same dictionary, so the lookup finds it; the null test
               // only drops entries stored with a null action.
               commands.TryGetValue(key, out action);
               if (action == null)
                  continue;
               if (bMultiple && !action.bMultipleAction)
                  continue;
               if (action.menu_group.Equals(""))
                  cmds.Add(action.title);
               else
                  cmds.Add(action.menu_group + "." + action.title);
            }
         }
         return cmds;
      }

      public void executeAction(int action, int param1, int param2, string param3)
      {
         component.ExecuteAction(this, action, param1, param2, param3);
      }

      /// <summary>
      /// `parameters` is a ';'-separated list of up to three integers and a trailing text, e.g.
      /// "12;3" gives par1=12, par2=3, par3=0, par4="". Missing fields keep their defaults. Split
      /// on an empty string still yields one empty field, which Convert.ToInt32 rejects with a
      /// FormatException.
      /// </summary>
      public void executeCommand(string title, string parameters)
      {
          if (!Object.Equals(csiObjDraw, null))
              csiObjDraw.setCurrent();
         string[] pars = parameters.Split(';');
         int par1 = 0, par2 = 0, par3 = 0;
         string par4 = "";
         if (pars.Length > 0)
            par1 = Convert.ToInt32(pars[0]);
         if (pars.Length > 1)
            par2 = Convert.ToInt32(pars[1]);
         if (pars.Length > 2)
            par3 = Convert.ToInt32(pars[2]);
         if (pars.Length > 3)
            par4 = pars[3];
         // `bCmdLoop` is true only while the component runs the action, and the title is shown as
         // the prompt for that time.
         bCmdLoop = true;
         prompt(title);
         component.ExecuteAction(this, par1, par2, par3, par4);
         prompt("");
         bCmdLoop = false;
      }

      /// <summary>
      /// Picks one of three routes for an object command. Ctrl shows help for the key, and a key
      /// the object does not offer does nothing. Actions flagged `bSend2obj` are checked and run by
      /// the object itself. Actions with no `action_app` go to the component, and all others go to
      /// the application named by `action_app`.
      /// </summary>
      public void executeObjectCommand(csiObject obj, string key, string keys)
      {
         if (obj == null)
         {
             return;
         }
         if (keys.Equals("Ctrl"))
         {
            csiActionCommand.ShowHelpCommand(component, this, obj, key);
            return;
         }
         csiActionCommand action;
         if (!obj.getCommands().TryGetValue(key, out action))
         {
             return;
         }
         // The action is bound to this view before it runs; for cmd 17 the view also becomes its
         // target.
         action.view = this;
         if (action.cmd == 17)
            action.target = this;
         if (action.bSend2obj)
         {
            // `bResult` runs the action with the command-loop flag, prompt and optional selection.
            // `bQuery` asks Yes/No, using `status` as the text and the key as the caption, and
            // runs it without those steps. Any other result shows `status` as the reason the
            // command cannot run.
            csiCheck check = obj.CheckAction(action.cmd);
            if (check.bResult)
            {
               bCmdLoop = true;
               if (!action.title.Equals(""))
                  prompt(action.title);
               if (action.bSelectedObject)
                  makeSelectionObjects();
               obj.ExecuteAction(this, action.cmd, action.param1, action.param2, action.param3);
               prompt("");
               bCmdLoop = false;
               if (action.bRefreshView)
                  RefreshView();
            }
            else if (check.bQuery)
            {
               if (MessageBox.Show(check.status, key, MessageBoxButtons.YesNo) == DialogResult.Yes)
               {
                  obj.ExecuteAction(this, action.cmd, action.param1, action.param2, action.param3);
                  RefreshView();
               }
            }
            else
            {
               MessageBox.Show("Impossibile eseguire il comando: " + check.status);
            }
         }
         else if (action.action_app.Equals(""))
         {
            if (action.cmd < 1000)
            {
               if (action.cmd == 47 || action.cmd == 8)
               {//serve per creaRiferimenti e Sostituisci
                  bCmdLoop = true;
                  prompt("Seleziona punto di inserimento");
               }
               if (action.bSelectedObject)
                  makeSelectionObjects();
               // Exceptions from `switchCommand` are caught and logged with the action title, so
               // the reset of `bCmdLoop` below still runs.
               try
               {
                  component.switchCommand(action);
               }
               catch
               {
                  Log.add("Impossibile eseguire il comando: " + action.title);
               }
               if (action.cmd == 47 || action.cmd == 8)
               {//serve per creaRiferimenti e Sostituisci
                  bCmdLoop = false;
                  prompt("");
               }
            }
            else
               component.ExecuteAction(this, action.cmd, action.param1, action.param2, action.param3);
         }
         else
         {//comandi associati ad un'altra applicazione
            // An unknown application name returns null and the command is dropped silently. The
            // application receives `action.action`, not `action.cmd`.
            csiObject app = component.getApp(action.action_app);
            if (app != null)
               app.ExecuteAction(this, action.action, action.param1, action.param2, action.param3);
         }
      }

      /// <summary>
      /// Only "NORD" is handled; any other command string does nothing. `getNORD` gives an angle in
      /// degrees, converted to radians for the block, e.g. 90 becomes π/2. A value of 1000 shows a
      /// message instead. If the point pick returns null, nothing is inserted. Otherwise the
      /// NORD.dwg block from the blocks folder is placed at the picked point.
      /// </summary>
      public void executeToolCommand(string command)
      {
         if (command.Equals("NORD"))
         {
            double dAlpha = component.getNORD();
            if (dAlpha != 1000)
            {
               double[] punti = this.getPoint("");
               if (punti != null)
               {
                  string file = component.getBlocksPath() + "NORD.dwg";
                  addBlock3d(punti[0], punti[1], punti[2], file, 50, 50, dAlpha * Math.PI / 180);
               }
            }
            else
               MessageBox.Show("Funzione non disponibile");
         }
      }

      public void setLayouts()
      {
         csiActionCommand action = new csiActionCommand(component, this);
         action.ShowListEditor("Layouts", 919, false);
      }

      /// <summary>
      /// Only layers whose names lack the component's layer prefix are switched, so the component's
      /// own layers keep their state.
      /// </summary>
      public void activateBackground(bool bSfondo)
      {
         this.bSfondo = bSfondo;
         foreach (vdLayer layer in CsiDraw.ActiveDocument.Layers)
         {
            if (!layer.Name.StartsWith(component.getPrefixLayer()))
               layer.On = bSfondo;
         }
      }
      /// <summary>
      /// Attiva o disattiva la visualizzazione della mappa
      /// </summary>
      public void activateMap(Boolean bMap)
      {
         // The TILES layer is ensured and made current, then its old content is erased before any
         // reload. Tiles are loaded only when a georeference object exists, its SR text contains
         // "3857", and both control points P1 and P3 exist.
         this.bMap = bMap;
         addLayer("TILES", csiColor.foreground, 0, true);
         changeLayer("TILES");
         eraseLayers(new string[] { "TILES" });
         if (bMap)
         {
            csiGeoreferenziazione geo = (csiGeoreferenziazione)component.getObject(257, 1);
            if (geo != null)
            {
               if (geo.SR.Contains("3857"))
               {
                  csiGeoControlPoint p1 = (csiGeoControlPoint)component.getObject(569, "Nome", "P1");
                  csiGeoControlPoint p3 = (csiGeoControlPoint)component.getObject(569, "Nome", "P3");
                  if (p1 != null && p3 != null)
                  {
                     updateMap();
                  }
               }
            }
         }
      }
      /// <summary>
      /// Aggiorno la mappa in base ai punti
      /// </summary>
      private void updateMap()
      {
         // Measures the P1–P3 span in screen pixels, e.g. dE=500 with PixelSize 2 gives 250. If
         // both sides are 100 pixels or less, no tiles are loaded. Otherwise the zoom level
         // fitting the two points' longitude/latitude into that pixel size is clamped to the
         // georeference's offline minimum and maximum, replacing the initial 18.
         int level = 18;
         csiGeoreferenziazione geo = (csiGeoreferenziazione)component.getObject(257, 1);
         csiGeoControlPoint p1 = (csiGeoControlPoint)component.getObject(569, "Nome", "P1");
         csiGeoControlPoint p3 = (csiGeoControlPoint)component.getObject(569, "Nome", "P3");
         if (geo != null && p1 != null & p3 != null)
         {
            double dE = p3.E - p1.E;
            double dN = p3.N - p1.N;
            double dWidth = dE / CsiDraw.ActiveDocument.ActiveLayOut.PixelSize;
            double dheigth = dN / CsiDraw.ActiveDocument.ActiveLayOut.PixelSize;
            if (dWidth <= 100 && dheigth <= 100)//sono sicuramente 2 punti
            {
               return;
            }
            level = selbeZa.GIS.getBoundsZoomLevel(new point2D[] { new point2D(p1.Longitudine, p1.Latitudine), new point2D(p3.Longitudine, p3.Latitudine) }, new point2D(dWidth, dheigth));
            if (level <= geo.ZoomMinOffline)
               level = geo.ZoomMinOffline;
            else if (level > geo.ZoomMaxOffline)
               level = geo.ZoomMaxOffline;
            /*
             * Dopo aver trovato il livello cerco una cartella con tiles
             * La cartella listDir viene riempita con tutte le cartelle contenute all'interno del path
             * Allora ad ogni iterazione inserisco un'immagine leggendo l'immagine all path della cartella e del singolo tiles
             */
            int imageXsize = 0;
            int imageYSize = 0;
            try
            {
               int xTile = 0;
               // Expected layout is <active file path>tiles\<level>\<x folder>\<y file>. Each
               // subfolder is treated as one column and each file in it as one row, and each image
               // key is "level_x_y" from the names.
               String pathTile = this.component.getActiveFileName(5) + "tiles\\" + level;
               string[] listDir = Directory.EnumerateDirectories(pathTile).ToArray();
               double cSize = 1;
               double dBaseX = 0;
               double dBaseY = 0;
               if (listDir != null)
               {
                  foreach (string dirName in listDir)
                  {
                     string xString = Path.GetFileNameWithoutExtension(dirName);
                     int yTile = 0;
                     string[] filesImagesName = Directory.EnumerateFiles(dirName).ToArray();
                     if (filesImagesName != null)
                     {
                        // Placement comes from the loop counters `xTile` and `yTile`, not from the
                        // numbers in the names. Files are taken in the reverse of the order
                        // EnumerateFiles returns them.
                        foreach (string filesImage in filesImagesName.Reverse())
                        {
                           string yString = Path.GetFileNameWithoutExtension(filesImage);
                           String keyIndex = level.ToString() + "_" + xString + "_" + yString;
                           // The cast binds to `cSize` only, so the tile size is truncated before
                           // multiplying, e.g. cSize 152.87 and xTile 2 give 304. For the first
                           // tile `cSize` is still 1, but both counters are 0, so the offset is 0.
                           imageXsize = (int)cSize * xTile;
                           imageYSize = (int)cSize * yTile;
                           // The first tile anchors the grid. Its folder and file names are read
                           // as tile x/y and turned into latitude/longitude, then projected to Web
                           // Mercator. The tile width at that latitude becomes `cSize`, and the
                           // base Y is moved down one tile from the projected point.
                           if (xTile == 0 && yTile == 0)
                           {
                              string xTString = xString;
                              string yTString = yString;
                              double xInt = Convert.ToDouble(xTString);
                              double yInt = Convert.ToDouble(yTString);
                              point2D pLatLon = selbeZa.GIS.TileToWorldPos(xInt, yInt, level);
                              point2D pWM = selbeZa.GIS.ProjectPointToWebMercator(pLatLon);
                              cSize = selbeZa.GIS.getWidthTile(pLatLon.y, level);
                              dBaseX = pWM.x;
                              dBaseY = pWM.y - cSize;
                           }
                           addImage(keyIndex, filesImage, new double[] { dBaseX + imageXsize, dBaseY + imageYSize }, cSize);
                           yTile++;
                        }
                     }
                     xTile++;
                  }
               }
            }
            catch
            {
               return;
            }
            // Layer "0" is made current again so later drawing does not land on TILES.
            this.redraw();
            this.changeLayer("0");
         }
      }

      /// <summary>
      /// The cast throws if `obj` is not a csiCadInfo. The type-level `cadView` reference is
      /// pointed at this view; `setData` stores the object without doing that.
      /// </summary>
      public void getData(csiObject obj)
      {
         objCadInfo = (csiCadInfo)obj;
         csiCadInfo.cadView = this;
      }

      public void setData(csiObject obj)
      {
         objCadInfo = (csiCadInfo)obj;
      }

      public void print()
      {
          CsiDraw.ActiveDocument.CommandAction.CmdPrintDialog(null, null);
      }

      /// <summary>
      /// Empty text, or no active document, shows nothing.
      /// </summary>
      public void prompt(string info)
      {
         if (!info.Equals("")&& CsiDraw.ActiveDocument!=null)
             CsiDraw.ActiveDocument.Prompt(info);
      }
      
      public void CommandLine(string cmd)
      {
            CsiDraw.ActiveDocument.PostCommandActionString(CsiDraw,cmd);
      }

      public bool isOpenLoops()
      {
          if (CsiDraw.ActiveDocument.CommandAction.OpenLoops > 0)
              return true;
          return false;
      }

      /// <summary>
      /// 0 calls Cancel; any other value calls Cancel1.
      /// </summary>
      public void cancelLoop(int c)
      {
          if(c==0)
            CsiDraw.ActiveDocument.CommandAction.Cancel();
          else
              CsiDraw.ActiveDocument.CommandAction.Cancel1();
      }

      #region commandAction
      /// <summary>
      /// Maps a keyword to the matching VectorDraw CommandAction call with "USER" for each argument
      /// and returns that call's result. Unknown keywords return false without touching the
      /// control. `deleteObjects` relies on "SELECT" returning true when a selection was made.
      /// </summary>
      private bool commandAction(string action)
      {
          if (action.Equals("SELECT"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdSelect("USER");
          }
          else if (action.Equals("LINE"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdLine("USER");
          }
          else if (action.Equals("CIRCLE"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdCircle("USER","USER");
          }
          else if (action.Equals("RECT"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdRect("USER", "USER");
          }
          else if (action.Equals("ROTATE"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdRotate("USER", "USER", "USER");
          }
          else if (action.Equals("POLYLINE"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdPolyLine("USER");
          }
          else if (action.Equals("COPY"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdCopy ("USER","USER", "USER");
          }
          else if (action.Equals("TEXT"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdText("USER", "USER", "USER");
          }
          else if (action.Equals("INSERT"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdInsert("USER", "USER", "USER", "USER", "USER");
          }
          return false;
      }

      /// <summary>
      /// Only "TEXT" is handled, with the text given and the other arguments left to "USER".
      /// </summary>
      private bool commandAction(string action, string text)
      {
          if (action.Equals("TEXT"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdText(text, "USER", "USER");
          }
          return false;
      }

      /// <summary>
      /// Only "RECT" is handled, with the first corner fixed at `point`.
      /// </summary>
      private bool commandAction(string action, double[] point)
      {
          if (action.Equals("RECT"))
          {
              return CsiDraw.ActiveDocument.CommandAction.CmdRect(point,"USER");
          }
          return false;
      }
      #endregion commandAction

      private void FreezeEvents(bool active)
      {
      }

      public void setTooltip(string s)
      {
         tooltip = s;
      }

      public int getObjType()
      {
         return ot_type;
      }

      public void setLinkModel(int model)
      {
         link_model = model;
      }

      /// <summary>
      /// Link format: with no model, "type.index", e.g. type 12 and index 5 give "12.5". With a
      /// model number it is "model.type.index", e.g. "3.12.5". With no type set the result is "".
      /// </summary>
      public string getLink()
      {
         if (link_model == 0 && link_ot_type > 0)
            return link_ot_type.ToString() + "." + link_index.ToString();
         else if (link_model != 0 && link_ot_type > 0)
            return link_model.ToString() + "." + link_ot_type.ToString() + "." + link_index.ToString();
         return "";
      }

      public Boolean isShowChildreen()
      {
         return bShowChildreen;
      }

      public void setShowChildreen(Boolean bShow)
      {
         bShowChildreen = bShow;
      }

      /// <summary>
      /// Expects exactly "type;id"; any other field count leaves both values unchanged.
      /// Convert.ToInt16 throws for values outside -32768..32767.
      /// </summary>
      public void setCsiObject(string parameters)
      {
         string[] pars = parameters.Split(';');
         if (pars.Length == 2)
         {
            ot_type = Convert.ToInt16(pars[0]);
            objID = Convert.ToInt16(pars[1]);
         }
      }
      public void setObjectSel(csiObject obj)
      {
         csiObjSel = obj;
      }
      /// <summary>
      /// Setta la modalità di visualizzazione di una porzione del modello da Codice
      /// </summary>
      /// <param name="ot_type">Tipologia csiOggetto</param>
      /// <param name="mode">Modalità di visualizzazione</param>
      public void setViewMode(int ot_type, int mode)
      {
         int viewMode;
         if (viewmodes.TryGetValue(ot_type, out viewMode))
         {//elemento presente -> modifico
            viewmodes[ot_type] = mode;
            return;
         }
         viewmodes.Add(ot_type, mode);//aggiungo
      }
      /// <summary>
      /// Ritorna la modalità di visualizzazione attuale
      /// </summary>
      /// <param name="ot_type">Tipologia csiOggetto</param>
      public int getViewMode(int ot_type)
      {
         int viewMode;
         if (viewmodes.TryGetValue(ot_type, out viewMode))//elemento presente -> ritorno
            return viewMode;
         
         return -1;//default
      }
      /// <summary>
      /// Ritorna lo stato, riferito alla sessione CAD, rispetto alla visibilità degli elementi inclusi nel modello che non hanno liveLayer
      /// False= rendono invisibili gli elementi degli oggetti di background
      /// True= rendono visibili gli elementi degli oggetti di background
      /// </summary>
      public Boolean getShowBackgroundObjects()
      {
         return false;
      }

      public void setCurrentPoint(point3D pt)
      {
         currentPoint = pt;
      }

      public point3D getSelectPoint()
      {
         return selectPoint;
      }


      /// <summary>
      /// Builds a new draw-mode snapshot from the current view fields on every call, with tags and
      /// export layer cleared. It reads `objCadInfo.Riferimenti`, so `objCadInfo` must already be
      /// set through getData, setData or changeCADOptions.
      /// </summary>
      public csiDrawMode getCsiDrawMode()
      {
         csiDrawMode drawmode = new csiDrawMode(this, this.drawmode, bShowChildreen, bShowContainer, viewmode, viewmodeName, csiViewOptionObject, qualitymode);
         drawmode.curLayOut = curLayOut;
         drawmode.bReference = objCadInfo.Riferimenti;
         drawmode.associateView = view;
         drawmode.tags = "";
         drawmode.EsportaLayer = "";
         return drawmode;
      }

      /// <summary>
      /// Sets the factor from the given unit to metres, e.g. "cm" gives 0.01 and "km" gives 1000.
      /// An unrecognised unit leaves the previous factor in place. `convertCommandString` applies
      /// it.
      /// </summary>
      public void setUnitConvert(string unit)
      {
         if (unit.Equals("cm"))
         {
            cUnitsConvert = 1.0 / 100;
         }
         else if (unit.Equals("m"))
         {
            cUnitsConvert = 1;
         }
         else if (unit.Equals("km"))
         {
            cUnitsConvert = 1 * 1000;
         }
         else if (unit.Equals("in"))
         {
            cUnitsConvert = 1 * 0.0254000500;
         }
         else if (unit.Equals("ft"))
         {
            cUnitsConvert = 1 * 0.3048006;
         }
         else if (unit.Equals("yd"))
         {
            cUnitsConvert = 1 * 0.9144018;
         }
         else if (unit.Equals("mile"))
         {
            cUnitsConvert = 1 * 1609.3472;
         }
      }

      public void setLink(int ot_type, int index)
      {
         link_ot_type = ot_type;
         link_index = index;
      }

      /// <summary>
      /// An empty string clears the link. "12.5" sets type 12 and index 5. Any other number of
      /// '.'-separated parts is ignored, including the three-part form `getLink` can produce.
      /// </summary>
      public void setLink(string link)
      {
         if (link.Equals(""))
         {
            link_ot_type = 0;
            link_index = 0;
            return;
         }
         string[] pars = link.Split('.');
         if (pars.Length == 2)
         {
            link_ot_type = Convert.ToInt32(pars[0]);
            link_index = Convert.ToInt32(pars[1]);
         }
      }

      public double getPenWidth()
      {
         return PenWidth;
      }

      public void setPenWidth(double width)
      {
         PenWidth = width;
      }

      public void setRotation(double alpha)
      {
         Rotation = alpha;
      }

      public double getRotation()
      {
         return Rotation;
      }


      /// <summary>
      /// Looks up the layer-setting objects for the current layout number. Each one not marked
      /// "Attivo" is switched off by name and counted. Active entries are not switched on here.
      /// </summary>
      public int checkLayoutLayers()
      {
         int iCount = 0;
         csiObject[] objLayers = component.getObjects(916, "LayOut", curLayOut.ToString());
         if (!Object.Equals(objLayers, null))
         {
            foreach (csiObject layer in objLayers)
            {
               if (!layer.getVarB("Attivo"))
               {
                  onLayer(layer.getVarS("Nome"), false);
                  iCount++;
               }
            }
         }
         return iCount;
      }

      /// <summary>
      /// `drawmode` 1 is passed as 3D, matching the "3D" suffix in `getTitle`. The container
      /// setting is copied back and the view regenerated only when the dialog reports a change.
      /// </summary>
      public void changeObjectViewOptions()
      {
         frmObjectViewOptions form = new frmObjectViewOptions();
         form.component = component;
         form.csiObj = csiObjDraw;
         form.bDraw3D = drawmode == 1;
         form.Text = "Visualizzazione di " + csiObj.objectName();
         form.bShowContainer = bShowContainer;
         form.ShowDialog();
         if (form.bModified)
         {
            bShowContainer = form.bShowContainer;
            regen();
         }
      }

      /// <summary>
      /// Mode 0 finds the CAD options object whose objType equals this view's type, binds it
      /// through `getData`, and opens its editor. Mode 1 shows a property grid for the active
      /// document. Any other mode does nothing.
      /// </summary>
      public void changeCADOptions(int mode)
      {
         if (mode == 0)
         {
            objCadInfo = (csiCadInfo)component.getObject(301, "objType", ot_type.ToString());
            if (!Object.Equals(objCadInfo, null))
            {//trovato opzioni
               getData(objCadInfo);

               csiActionCommand action = new csiActionCommand(component, this);
               action.EditObject(301, objCadInfo.ID, "", false);
            }
         }
         else if (mode == 1)
         {
            frmEntityProperties f = new frmEntityProperties();
            f.SelectedObject = CsiDraw.ActiveDocument;
            f.ShowDialog();
         }
      }
      /// <summary>
      /// Records the editor name, the shown object, and the form's current position and size into
      /// `obj`.
      /// </summary>
      public void getData(csiOpenViewInfo obj)
      {
         obj.editor = "CadView";
         obj.objType = ot_type;
         obj.objID = objID;
         obj.X = form.Location.X;
         obj.Y = form.Location.Y;
         obj.Width = form.Size.Width;
         obj.Height = form.Size.Height;
      }

      /// <summary>
      /// For each access rule marked as a child, adds one entry
      /// "name;type;listName;icon;newCommand". Types for which the component returns no object are
      /// skipped.
      /// </summary>
      public List<string> getObjectChildreen(csiObject obj)
      {
         List<string> childreen = new List<string>();
         List<csiObjectAccess> access = component.getAccessObject(obj.csiType());
         if (!Object.Equals(access, null))
         {
            for (int i = 1; i <= access.Count; i++)
            {
               csiObjectAccess oa = access[i - 1];
               if (oa.bAsChild)
               {
                  csiObject objChildreen = component.getObject(oa.ot_type);
                  if (!Object.Equals(objChildreen, null))
                  {
                     childreen.Add(objChildreen.objectName() + ";" + objChildreen.csiType() + ";" + objChildreen.objectListName() + ";" + objChildreen.getIcon(1) + ";" + objChildreen.getNewCommand());
                  }
               }
            }
         }
         return childreen;
      }

      /// <summary>
      /// Rebuilds and caches `title`, e.g. "file.Wall3D &lt;W1&gt;" for a named object in 3D mode.
      /// While the colour filter is on, the cached title is not rebuilt; "
      /// --&gt;FC(object.parameter)" is appended to it.
      /// </summary>
      public string getTitle()
      {
         if (!bFilterColor)
         {
            if (Object.Equals(csiObjDraw, null))
               return title;
            string modeTitle = "";
            if (drawmode == 1) modeTitle = "3D";
            if (!csiObjDraw.getName().Equals(""))
               title = component.getActiveFileName(2) + "." + csiObjDraw.objectGoodName() + modeTitle + " <" + csiObjDraw.getName() + ">";
            else
               title = component.getActiveFileName(2) + "." + csiObjDraw.objectGoodName() + modeTitle;
            return title;
         }
         else
            return title + " -->FC(" + filterColorObj.objectGoodName() + "." + filterColorParameter + ")";
      }

      //restituisce l'oggetto seeelezionato già convertito nel suo tipo
      public csiObject getModelObject(string[] link_params)
      {
         csiObject obj = null;
         if (link_params.Length == 2)
         {
            obj = component.getObject(Convert.ToInt16(link_params[0]), "ID", link_params[1],false);
         }
         else if (link_params.Length == 3)
         {
            csiModel model = (csiModel)component.getObject(149, Convert.ToInt16(link_params[0]));
            if (!Object.Equals(model, null))
            {
               csiComponent comp = model.getComponent();
               if (!Object.Equals(comp, null))
               {
                  obj = comp.getObject(Convert.ToInt16(link_params[1]), "ID", link_params[2],true);
               }
            }
         }
         return obj;
      }
      /// <summary>
      /// The selected entity's label holds its link string, e.g. "12.5". No selection or an empty
      /// label gives null. Otherwise the result is also stored in `csiObjSel`.
      /// </summary>
      public csiObject getSelObject()
      {

         if (objSel == null)
            return null;
         if (Entity.getLabel(objSel).Equals(""))
            return null;
         csiObjSel = getModelObject(Entity.getLabel(objSel).Split('.'));
         return csiObjSel;


      }
      /// <summary>
      /// Returns a new link (type and ID) on each call, or null when no last object is set.
      /// </summary>
      public csiObjectLink getLastObject()
      {
         if (!Object.Equals(lastObject, null))
            return new csiObjectLink(lastObject.csiType(), lastObject.ID);
         return null;
      }

      /// <summary>
      /// Runs command 5 on type 159, ID 1, through the component's command switch.
      /// </summary>
      public void import()
      {
         csiActionCommand action = new csiActionCommand(component, this);
         action.cmd = 5;
         action.ot_type = 159;
         action.objID = 1;
         component.switchCommand(action);
      }

      public Boolean getInput(string format, string prompt, ref string input)
      {
         return false;
      }

      public string convertCommandString(string cmdLine)
      {
         string s = cmdLine;

         if (cUnitsConvert != 1)
         {
            System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex(@"^@?(\d+.?,?<?)+$", System.Text.RegularExpressions.RegexOptions.Singleline);
            foreach (System.Text.RegularExpressions.Match match in myRegex.Matches(s))
            {
               string cmd = match.Value;
               String newString = "";
               if (cmd[0] == '@')
                  cmd = cmd.Replace("@", "");

               string[] pars = cmd.Split(',', '<');
               if (!Object.Equals(pars, null) && pars.Length > 0)
               {
                  for (int i = 1; i <= pars.Length; i++)
                  {
                     double d = Convert.ToDouble(pars[i - 1]) * cUnitsConvert;
                     newString += d.ToString();
                     if (i < pars.Length)
                        newString += ",";
                  }
               }
               if (!newString.Equals(""))
                  s = s.Replace(cmd, newString);
            }
         }
         return s;
      }


      /// <summary>
      /// Acts only when at most one entity is selected. The selected figure moves to the end of the
      /// draw order, so it is drawn last, and is invalidated before the redraw.
      /// </summary>
      public void bringToFront()
      {
         if (getSelectionCount(getCurrentSelectionIndex()) <= 1)
         {
            if (Object.Equals(objSel, null))
               return;
            changeOrder(objSel, 0);//alla fine
            Entity.invalidate(objSel);
            redraw();
         }
      }

      public void sendToBack()
      {
         if (getSelectionCount(1) <= 1)
         {
            if (Object.Equals(objSel, null))
               return;
            changeOrder(objSel, 1);//all'inizio
            Entity.invalidate(objSel);
            redraw();
         }
      }

      /// <summary>
      /// Returns the figure's handle only when its ID is positive, and "" otherwise.
      /// </summary>
      public String gethObjectSel()
      {
         if (Entity.getID(objSel) > 0)
         {
            return Entity.getHandle(objSel);
         }
         return "";
      }

      public void updateSection(csiObject csiObj)
      {
         if (Object.Equals(csiObj, null) || Object.Equals(objSel, null))
            return;
      }
      #endregion Implementation of IEdsCADView

      #region Implementation delete & remove
      /// <summary>
      /// Returns the shared model type when every selected entity with a model object has the same
      /// type. It returns 0 for mixed types or when there is no current selection. Entities without
      /// a model object are skipped in the comparison.
      /// </summary>
      public int checkSelectionOmogenea()
      {
         int type=0;
         Boolean Success = true;
         csiObject obj = null;
         int selIndex = getCurrentSelectionIndex();
         if (selIndex == 0)
            return 0;
         for (int i = 1; i <= getSelectionCount(selIndex); i++)
         {
            object ent = getSelection(selIndex, i);
            obj = getCsiObject2(ent);
            if (!Object.Equals(obj, null))
            {
               if (i == 1)
                  type = obj.csiType();
               else
                  if (obj.csiType() != type)
                     Success = false;
            }
         }
         if (Success)
            return type;
         return 0;
      }

      /// <summary>
      /// Single-entity and same-type selections pass without a question. Mixed selections ask the
      /// user to confirm the operation named by `verb` on that many objects.
      /// </summary>
      private Boolean checkOperationOnSelectionNonOmogenea(string verb)
      {
         int type = 0;
         Boolean Success = true;
         csiObject obj = null;
         int selIndex = getCurrentSelectionIndex();
         if (selIndex == 0)
            return false;
         for (int i = 1; i <= getSelectionCount(selIndex); i++)
         {
            object ent = getSelection(selIndex, i);
            obj = getCsiObject2(ent);
            if (!Object.Equals(obj, null))
            {
               if (i == 1)
                  type = obj.csiType();
               else
                  if (obj.csiType() != type)
                     Success = false;
            }
         }

         if (getSelectionCount(selIndex) == 1)
            return true;

         if (Success)
            return true;
         if (MessageBox.Show("Sei sicuro di voler " + verb + " " + getSelectionCount(1) + " oggetti non omogenei?", "Conferma operazione", MessageBoxButtons.YesNo) == DialogResult.No)
            return false;
         return true;
      }

      /// <summary>
      /// A single entity is confirmed by its object name and name. If that entity has no model
      /// object, no question is asked and true is returned. Several entities are confirmed with
      /// their count and either "tipo &lt;name&gt;" when all types match or "non omogenei" when
      /// they differ.
      /// </summary>
      private Boolean checkDeleteOnSelection()
      {
         int type = 0;
         csiObject obj = null;
         string tipo_oggetti = "omogenei";
         int selIndex = getCurrentSelectionIndex();
         if (selIndex == 0)
            return false;
         for (int i = 1; i <= getSelectionCount(selIndex); i++)
         {
            object ent = getSelection(selIndex, i);
            obj = getCsiObject2(ent);
            if (!Object.Equals(obj, null))
            {
               if (i == 1)
               {
                  type = obj.csiType();
                  tipo_oggetti = "tipo " + obj.objectName();
               }
               else if (obj.csiType() != type)
               {
                  tipo_oggetti = "non omogenei";
               }
            }
         }

         if (getSelectionCount(selIndex) == 1)
         {
            if (obj != null && MessageBox.Show("Sei sicuro di voler eliminare: " + obj.objectName() + "." + obj.getName() + "?", "Conferma eliminazione", MessageBoxButtons.YesNo) == DialogResult.No)
               return false;
         }
         else if (MessageBox.Show("Sei sicuro di voler eliminare " + getSelectionCount(selIndex) + " oggetti " + tipo_oggetti + "?", "Conferma eliminazione", MessageBoxButtons.YesNo) == DialogResult.No)
            return false;
         return true;
      }

      /// <summary>
      /// Deletes the current selection, or a new one picked by the user, after confirmation. The
      /// view's own main object is refused. An entity is skipped when the object or the component
      /// refuses removal without offering a query; a query result lets removal go ahead here. Each
      /// removed object gets an undo entry, and its figure is erased by label. The selection is
      /// cleared at the end.
      /// </summary>
      public void deleteObjects()
      {
         Boolean bRegen = false;
         // The current selection is deleted; without one, the user is asked for a new selection.
         if (isSelections() || commandAction("SELECT"))
         {
            int iNoDelete = 0;
            csiCheck check = null;
            if (!checkDeleteOnSelection())
               return;
            int selIndex = getCurrentSelectionIndex();
            for (int i = 1; i <= getSelectionCount(selIndex); i++)
            {
               object ent = getSelection(selIndex, i);
               csiObject obj = getCsiObject2(ent);
               if (!Object.Equals(obj, null))
               {
                  if (obj.csiType() == ot_type && obj.ID == objID)
                  {
                     MessageBox.Show("Impossibile eliminare l'oggetto principale!");
                  }
                  else
                  {
                     check = obj.canRemove();
                     if (!check.bResult && !check.bQuery)
                     {
                        iNoDelete++;
                        continue;
                     }
                     check = component.canRemove(obj);
                     if (!check.bResult && !check.bQuery)
                     {
                        iNoDelete++;
                        continue;
                     }
                     // The undo entry is pushed before removal, carrying the object and both
                     // restore and delete captions.
                     undoList.push(new csiUndoCommand(component, "Ripristina " + obj.objectName() + "(" + obj.getName() + ")",
                                                                "Elimina " + obj.objectName() + "(" + obj.getName() + ")", typeUndoCommand.csiUndoRemove, obj));
                     csiObject parent = obj.getParent();
                     // A removal that reports more than one object removed defers one full
                     // regeneration until after the loop.
                     if (component.removeObject(obj.csiType(), obj.ID) > 1)
                        bRegen = true;
                     
                     string label = Entity.getLabel(ent);
                     eraseByLabel(label);
                     // The parent is redrawn only when a single entity is deleted.
                     if (!Object.Equals(parent, null) && getSelectionCount(selIndex) == 1)
                        parent.redraw(getCsiDrawMode());
                  }
               }
            }
            clearSelection(true);
            if (bRegen)
               regen();
         }

      }
      #endregion Implementation delete & remove

      /// <summary>
      /// The reference is attached to the single selected entity's model object, or else to the
      /// view's drawn object. Its insertion point is stored relative to that object's base point.
      /// For "Foto" the user picks a position and a direction point. The angle is atan2(dy, dx) in
      /// degrees minus 90, e.g. a direction straight up (dx 0, dy &gt; 0) gives 90 − 90 = 0. Other
      /// types take one point and angle 0. A created reference is drawn, opened in the data editor,
      /// then redrawn.
      /// </summary>
      public void addRiferimento(string Tipo)
      {
         csiObject Oggetto = null;
         csiDrawMode drawmode= getCsiDrawMode() ;
         if (getSelectionCount(1) == 1 && Object.Equals(objSel, null) == false)
         {
            Oggetto = getCsiObject2(objSel);
         }

         if (Object.Equals(Oggetto, null))
            Oggetto = csiObjDraw;
         string Associa = Oggetto.getTooltip(getCsiDrawMode());
         csiReference Rif = null;

         if (Tipo.Equals("Foto"))
         {
            double[] pts = getLine("Associa a:  " + Oggetto.objectName() +
            " ->Posizione macchina", "punto di direzione");
            if (!Object.Equals(pts, null))
            {
               point3D Insert = new point3D(pts[0], pts[1]);
               double teta = Math.Atan2(pts[3] - pts[1], pts[2] - pts[0]);
               point3D BasePoint = Oggetto.getBasePoint();
               Insert.x -= BasePoint.x;
               Insert.y -= BasePoint.y;
               Insert.z -= BasePoint.z;
               Rif = csiReference.add(component, Oggetto, drawmode.getLinkView(), Insert, Tipo, Tipo, (teta * 180 / Math.PI)-90);
            }
         }
         else
         {
            string cAssociaA = "Associa a " + Associa;
            double[] pt = getPoint(cAssociaA);
            if (!Object.Equals(pt, null))
            {
               point3D Insert = new point3D(pt[0], pt[1]);
               point3D BasePoint = Oggetto.getBasePoint();
               Insert.x -= BasePoint.x;
               Insert.y -= BasePoint.y;
               Insert.z -= BasePoint.z;
                    Rif = csiReference.add(component, Oggetto, drawmode.getLinkView(), Insert, Tipo, Tipo, 0);
            }
         }
         if (Rif != null)
         {
            Rif.draw(drawmode);
            csiActionCommand.ShowDataEdit(component, this, Rif.csiType(), Rif.ID,true);
            Rif.redraw(drawmode);
         }
      }

      /// <summary>
      /// Gathers every figure of the active document through an empty filter and clears its
      /// highlight flag. Nothing is redrawn here.
      /// </summary>
      public void clearHighLight()
      {
         vdSelection sel = new vdSelection("all");
         sel.SetUnRegisterDocument(CsiDraw.ActiveDocument);
         sel.FilterSelect(new vdFilterObject());
         foreach (vdFigure ent in sel)
         {
            ent.HighLight = false;
         }
      }
   }
}
