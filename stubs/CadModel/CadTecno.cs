// Stand-in for the CAD system's technology library (RalneVo.CadTecno.v2, a part of the maker's CAD system):
// only the tooling settings that 006 CadOpti reads and sets.
namespace RalneVo.CadTecno.v2
{
    public class CadTecno
    {
        /// tooling (attrezzaggio) number in use; 0: none
        public short Attrezzaggio;

        /// name of the tooling in use
        public string AttrezzaNamed = string.Empty;
    }
}
