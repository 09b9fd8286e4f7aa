/*
 * Carries a single ForceCheck flag, which is false unless set after construction.
 */
using System.Runtime.CompilerServices;

namespace SeventhHeavenUI.ViewModels
{
    class CatCheckOptions
    {
        public bool ForceCheck { get; set; }

        public CatCheckOptions() { }
        
    }
}
