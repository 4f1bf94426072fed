namespace RalneVo.StandardOptim.v2 {
    /// enumeration des types d'éditeurs
    public enum EditorType {
        UnInitialized = -1,
        Tpaedi32,
        PrinefenCad
    }
}
