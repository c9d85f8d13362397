/*
 * Represents an electrical panel with type code 505 whose devices are the type 534 objects matched
 * to this panel's link name through the field "Alloggiamento". The tooltip lists those devices.
 * getCommands adds a "Circuiti" command, which ExecuteAction handles by opening a list editor, and
 * a "Dispositivi" command on type 534 tied to the same field.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;

using selbeZa;

namespace selbeZa {
public class csiQuadroElettrico : csiFlowController
{
    public csiQuadroElettrico(csiComponent component) : base(component) { }

    public csiQuadroElettrico(csiComponent component, int index) : base(component, index) {
        init();
    }

    public csiQuadroElettrico(csiComponent component, int index, bool bInit)
        : base(component, index) {
        if (bInit) init();
    }

    public override void setDefault() {
        base.setDefault();
        // Copies values from the object the component returns for type 505, then assigns a fresh
        // name, so the copied Nome is not kept.
        copyFrom(component.getObject(csiType()));
        Nome = component.getNextName(csiType(), "");
    }

    public override void init() {
        base.init();
    }

    public override string objectName() {
        return "QuadroElettrico";
    }

    public override string objectListName() {
        return "Quadri elettrici";
    }

    public override int csiType() {
        return 505;
    }

    public override int getIcon(int mode) {
        return 1274;
    }

    public override string[] getHideProperties() {
        var S = new List<string>(base.getHideProperties());
        // Hides Tipo in addition to the properties the base already hides.
        S.Add("Tipo");
        return S.ToArray();
    }

    public override void copyFrom(csiObject csiObj)
    {
        base.copyFrom(csiObj);
        var R = (csiQuadroElettrico)csiObj;
    }

    public override string getTooltip(csiDrawMode mode) {
        string tp = "";
        tp = objectName() + "." + Nome + " Z=" + getZ(mode.drawmode).ToString("0.##");
        // Requires a tipologia, because a null getTipologia() throws NullReferenceException here.
        tp += "\r\n" + getTipologia().Nome;
        string[] circuiti = getDispositivi();
        if (circuiti.Length > 0) {
            foreach (var cc in circuiti) tp += "\r\n[" + cc + "]";
        }
        return tp;
    }

    public string[] getDispositivi() {
        var P = new List<string>();
        // Each device found for this panel becomes "Tipologia.Codice->Posizione", for example
        // "T1.5->A". With no matches the array is empty, and the tooltip adds no device lines.
        var dispositivi = component.getObjects(534, "Alloggiamento", getLinkName());
        if (dispositivi != null && dispositivi.Length > 0) {
            foreach (var D in dispositivi) {
                P.Add(D.getVarS("Tipologia") + "." + D.getVarS("Codice") + "->" + D.getVarS("Posizione"));
            }
        }
        return P.ToArray();
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac) {
        if (ac.cmd == 1 && ac.mode == 0) ac.columns = "Nome;Tipologia";
        return ac;
    }

    public override Dictionary<string, csiActionCommand> getCommands() {
        Dictionary<string, csiActionCommand> r = base.getCommands();
        if (object.Equals(r, null)) r = new Dictionary<string, csiActionCommand>();
        csiActionCommand ac = new csiActionCommand(component, this);
        // The command number follows the base commands, so with 3 base commands it is 4.
        // ExecuteAction finds this command by its key, not by its number.
        ac.cmd = r.Count + 1;
        ac.bSend2obj = true;
        ac.ot_type = 505;
        ac.objID = ID;
        ac.title = "Circuiti";
        ac.bCADView = true;
        ac.bDataEditView = true;
        ac.bDataListView = true;
        ac.icon = 1278;
        r.Add(ac.title, ac);
        ac = new csiActionCommand(component, this);
        ac.cmd = 110;
        ac.ot_type = 534;
        // Names the same "Alloggiamento" field that getDispositivi uses to find this panel's
        // devices.
        ac.text = "Alloggiamento";
        ac.title = "Dispositivi";
        ac.icon = 1124;
        ac.bCADView = true;
        ac.bDataListView = true;
        ac.bDataEditView = true;
        r.Add(ac.title, ac);
        return r;
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
        string key = component.getCommandKey(getCommands(), action);
        // Any key starting with "Circuiti" opens the list editor for type 604 and returns true.
        // All other keys go to the base handler.
        if (key.StartsWith("Circuiti")) {
            csiActionCommand.ShowListEditor(component, this, 604, "Circuiti", true);
            return true;
        }
        return base.ExecuteAction(sender, action, param1, param2, param3);
    }

}

}
