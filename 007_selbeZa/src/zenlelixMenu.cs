using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace selbeZa
{
    /// <summary>
    /// Menu per la gestione
    /// </summary>
    public class csiMenu
    {
        /// <summary>
        /// Testo del men
        /// </summary>
        public string text;
        /// <summary>
        /// Tag da associare al men per gestire i comandi
        /// </summary>
        public string tag;
        /// <summary>
        /// Stays null unless one of the two constructors that take both bitmaps sets it; the
        /// four-argument image overload copies the menu text into it.
        /// </summary>
        public string tooltip;
        /// <summary>
        /// Immagine del men
        /// </summary>
        public Bitmap image;
        public Bitmap large_image;
        /// <summary>
        /// Lista dei men figli
        /// </summary>
        public List<csiMenu> items = new List<csiMenu>();
        /// <summary>
        /// Propriet per abilitare disabilitare un men
        /// </summary>
        public bool bEnabled = true;
        public object link;
        public string url;

        /// <summary>
        /// Metodo di inizializzazione
        /// </summary>
        /// <param name="menu">Oggetto da inizializzare</param>
        public csiMenu(csiMenu menu)
        {
            // menu must not be null. The copy gets its own list, but the child menus in it are the
            // same objects as the source's. Changing a child shows in both menus, while adding or
            // removing children affects only one.
            text = menu.text;
            tag = menu.tag;
            items = new List<csiMenu>(menu.items);
            bEnabled = menu.bEnabled;
            // The bitmaps are shared by reference, so disposing one menu's image also affects the
            // copy.
            image = menu.image;
            large_image = menu.large_image;
            link = menu.link;
            url = menu.url;
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="text">Testo</param>
        /// <param name="tag">Tag</param>
        public csiMenu(string text, string tag)
        {
            this.text = text;
            this.tag = tag;
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="text">Testo</param>
        /// <param name="tag">Tag</param>
        /// <param name="items">elementi del men</param>
        public csiMenu(string text, string tag, csiMenu[] items)
        {
            this.text = text;
            this.tag = tag;
            // A null array leaves the list empty, so items is never null after any of these
            // constructors.
            if (items != null)
                this.items.AddRange(items);
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="text">Testo</param>
        /// <param name="tag">Tag</param>
        /// <param name="image">Immagine</param>
        public csiMenu(string text, string tag, Bitmap image)
        {
            this.text = text;
            this.tag = tag;
            this.image = image;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="text">Testo</param>
        /// <param name="tag">Tag</param>
        /// <param name="image">Immagine</param>
        public csiMenu(string text, string tag, Bitmap image, Bitmap large_image)
        {
            this.text = text;
            this.tag = tag;
            // Only this overload falls back to the menu text for the tooltip.
            this.tooltip = text;
            this.image = image;
            this.large_image = large_image;
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="text">Testo</param>
        /// <param name="tag">Tag</param>
        /// <param name="image">Immagine</param>
        public csiMenu(string text, string tag, string tooltip, Bitmap image, Bitmap large_image)
        {
            this.text = text;
            this.tag = tag;
            this.tooltip = tooltip;
            this.image = image;
            this.large_image = large_image;
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="text">Testo</param>
        /// <param name="tag">Tag</param>
        /// <param name="image">Immagine</param>
        public csiMenu(string text, string tag, Bitmap image, string url)
        {
            this.text = text;
            this.tag = tag;
            this.image = image;
            this.url = url;
        }
        public csiMenu(string text, string tag, Bitmap image, Bitmap large_image, string url)
        {
            this.text = text;
            this.tag = tag;
            this.image = image;
            this.large_image = large_image;
            this.url = url;
        }
        public csiMenu(string text, string tag, string url)
        {
            this.text = text;
            this.tag = tag;
            this.url = url;
        }
    }
}
