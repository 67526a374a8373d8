/*
 * Declares an empty public class in the data access namespace, with no members.
 */
namespace CSDataAccess
{
    public class Commom
    {
    }
}
