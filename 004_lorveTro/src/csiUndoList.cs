using System.Collections.Generic;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// tipo di operazione da annullare
    /// </summary>
    public enum typeUndoCommand
    {
        csiUndoRemove,
        PopVertex
    }

    /// <summary>
    /// Operazione annullabile della vista CAD: l'oggetto interessato e i dati per ripristinarlo
    /// </summary>
    public class csiUndoCommand
    {
        public csiComponent component;
        public string undoTitle;
        public string redoTitle;
        public typeUndoCommand tipo;
        public csiObject obj;
        // vertice rimosso (PopVertex): indice e scostamento dal vertice precedente
        public int index;
        public double dx;
        public double dy;
        public csiDrawMode drawmode;

        public csiUndoCommand(csiComponent component, string undoTitle, string redoTitle, typeUndoCommand tipo, csiObject obj)
        {
            this.component = component;
            this.undoTitle = undoTitle;
            this.redoTitle = redoTitle;
            this.tipo = tipo;
            this.obj = obj;
        }
    }

    /// <summary>
    /// Lista delle operazioni annullabili: tiene le ultime "livelli" operazioni, la piu' recente in cima
    /// </summary>
    public class csiUndoList
    {
        public csiComponent component;
        public int livelli;
        public List<csiUndoCommand> commands = new List<csiUndoCommand>();

        public csiUndoList(csiComponent component, int livelli)
        {
            this.component = component;
            this.livelli = livelli;
        }

        public void push(csiUndoCommand command)
        {
            commands.Add(command);
            while (commands.Count > livelli)
                commands.RemoveAt(0);
        }
    }
}
