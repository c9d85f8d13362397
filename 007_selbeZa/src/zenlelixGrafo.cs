/*
 * A single graph object of type 350 that exposes node and arc counts and draws the graph held in
 * the static _grafo field. setGrafo replaces that graph for every instance. Its command set is
 * built fresh and holds a properties command, shown in CAD, list and GIS views, and a draw
 * command. draw switches to this object's layer. It paints each node as a solid red circle of
 * radius 0.5 and each arc as a blue line between its two nodes. Nodes and arcs are linked to plan
 * objects found by name, and the previous layer is restored at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
	public class zenlelixGrafo:zenlelixObject
	{
		
		#region COSTRUTTORI
		public zenlelixGrafo(zenlelixComponent component):base(component, 0) { }
		public zenlelixGrafo(zenlelixComponent component, int index):base(component, index) { init(); }
		public zenlelixGrafo(zenlelixComponent component, int index, bool bInit):base(component, index) { 
			if (bInit) init();
		}
		#endregion

		#region METODI-VIRTUALI
		public override void setDefault() {
			base.setDefault();
		}
		public override void init() {
			base.init();
		}
		public override string objectName() { return "Grafo"; }
		public override int zenlelixType() { return 350; }
		public override int getIcon(int mode) { return zenlelixIcons.Graph; }
		public override bool isSingle() {
			return true;
		}

		public override Dictionary<string, zenlelixActionCommand> getCommands() {
			// A new dictionary is used instead of base.getCommands(), so these two commands are
			// the only ones offered.
			Dictionary<string, zenlelixActionCommand> dict = new Dictionary<string, zenlelixActionCommand>();
			zenlelixActionCommand ac = null;

			ac = new zenlelixActionCommand(component, this);
			ac.cmd = zenlelixActionCommand.cmdProperty;
			ac.ot_type = zenlelixType();
			ac.objID = this.ID;
			ac.title = "Proprietà";
			ac.icon = zenlelixIcons.cubes;
			ac.bCADView = true;
			ac.bDataListView = true;
			ac.bGISView = true;
			dict.Add(ac.title,ac);

			ac = new zenlelixActionCommand(component, this);
			ac.cmd = zenlelixActionCommand.cmdDraw;
			ac.ot_type = zenlelixType();
			ac.objID = this.ID;
			ac.title = "Disegna";
			ac.icon = zenlelixIcons.graph;
			dict.Add(ac.title, ac);

			return dict;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion
		#region METODI
		/// <summary>
		/// Static, so one graph is shared by every zenlelixGrafo. setGrafo on any instance replaces
		/// it for all.
		/// </summary>
		public static Grafo _grafo;
		public void setGrafo(Grafo g) {
			_grafo = g;
		}
		#endregion

		#region PROPRIETA
		[Description("Numero di nodi")]
		[Category("A) Generale")]
		public int Nodi {
			get {
				// The getter also stores the count through setVarI and returns that call's result,
				// so the saved "Nodi" value tracks the current graph. When no graph is set it is
				// 0.
				if (_grafo == null) return setVarI("Nodi", 0);
				return setVarI("Nodi", _grafo.nodi.Count);
			}
		}
		[Description("Numero di archi")]
		[Category("A) Generale")]
		public int Archi {
			get {
				// Same rule as Nodi: the stored "Archi" value is 0 without a graph and otherwise
				// equals the arc count.
				if (_grafo == null) return setVarI("Archi", 0);
				return setVarI("Archi", _grafo.archi.Count);
			}
		}
		#endregion

		#region METODI GRAFICI
		public override void draw(zenlelixDrawMode mode) {
			IEdsCADView view = mode.cadView();
			string targetlayer = getLayerName(mode);
			mode.view.addLayer(targetlayer, zenlelixColor.foreground, 0, true);
			string prevlayer = mode.view.changeLayer(targetlayer);

			// draw expects setGrafo to have supplied a graph, because this loop reads _grafo.nodi
			// with no null test.
			foreach (Grafo.Nodo nodo in _grafo.nodi) {
				zenlelixObject o = zenlelixObjectLink.getZenlelixObjectByName(component, nodo.link);
				if (o != null) //collega il nodo all'oggetto della planimetria
					((IEdsDrawView)view).setLink(o.zenlelixType(), o.ID);
				view.setTooltip(_grafo.getTooltip(nodo));
				view.setColor(zenlelixColor.red);
				view.setHatch("SOLID", 1, 0);
				view.addCircle(nodo.point.x, nodo.point.y, 0.5);
				// The colour is reset after each node so that later items on the layer do not stay
				// red.
				view.setColor(zenlelixColor.foreground);
			}
			foreach (Grafo.Arco arco in _grafo.archi) {
				Grafo.Nodo nodo1 = _grafo.findNodo(arco.nodo1);
				Grafo.Nodo nodo2 = _grafo.findNodo(arco.nodo2);
				// An arc is drawn only when findNodo resolves both of its ends. An arc with a
				// dangling node id is skipped.
				if (nodo1 != null && nodo2 != null) {
					zenlelixObject o = zenlelixObjectLink.getZenlelixObjectByName(component, arco.link);
					if (o != null) //collega l'arco all'oggetto della planimetria
						((IEdsDrawView)view).setLink(o.zenlelixType(), o.ID);
					view.setTooltip(_grafo.getTooltip(arco));
					view.setColor(zenlelixColor.blue);
					view.addLine(nodo1.point.x, nodo1.point.y, nodo2.point.x, nodo2.point.y);
					view.setColor(zenlelixColor.foreground);
				}
			}
			// The layer saved by changeLayer at the start is restored, so later drawing goes back
			// to the caller's layer.
			mode.view.changeLayer(prevlayer);
		}
		#endregion
	}
}
