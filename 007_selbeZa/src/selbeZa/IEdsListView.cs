namespace selbeZa
{
    /// <summary>
    /// Vista a elenco degli oggetti di un tipo (l'editor a griglia): filtri sulle righe mostrate e tag
    /// </summary>
    public interface IEdsListView
    {
        string getFilter(int mode);
        string getOrder(int mode);
        int getObjType();
        void newElement();
        void removeElement();
        void onChangeMainFilter(string cmd);
        bool checkFilter(string filter);
        void addFilter(string filter);
        void removeFilter(string filter);
        void onTags();
    }
}
