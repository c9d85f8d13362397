namespace csiCad
{
    /// <summary>
    /// Tipi di vista in cui si inseriscono i pezzi speciali delle condotte antincendio
    /// (IEdsView.getTypeView()): la pianta e' la vista CAD
    /// </summary>
    public enum eViewType
    {
        vtPlan = 1,
        vt3D = 3,
        vtSchematic = 5
    }
}
