/*
 * Defines five parent object kinds, each pinned to an explicit integer from zero to four.
 */
namespace CaoProv.FenteVia.TR7nw
{
    public enum ParentObjectType
    {
        Controller = 0,
        Task = 1,
        Robot = 2,
        Extension = 3,
        File = 4
    }
}
