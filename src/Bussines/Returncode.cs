/*
 * Named integer status codes: 1 for success, 0 for error.
 */
namespace evtetia.Bussines
{
    public static class Returncode
    {
        public const int Success = 1;
        public const int Error = 0;
    }
}
