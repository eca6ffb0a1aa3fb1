using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace App
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(String str)
        {

        }
    }
}
