/*
 * Reports the process's current working directory as the library directory.
 */
using System;

namespace Fenmelin.RDE300i_Library
{
    public class RDE300iLibEnv
    {
        public static string getRDE300iLibraryDirectory()
        {
            return Environment.CurrentDirectory;
        }
    }
}
