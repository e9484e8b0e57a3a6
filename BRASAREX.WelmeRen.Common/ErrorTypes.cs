/*
 * Three error categories: critical, database access and file access.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum ErrorTypes
    {
        Critical,
        DbAccess,
        FileAccess
    }
}
