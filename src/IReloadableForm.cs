/*
 * Declares a reload contract for forms and a slider event delegate.
 */
using System;
namespace Assembly
{
    internal interface IReloadableForm
    {
        void Reload();
        
    }

    public delegate void SliderEventHandler(object sender, EventArgs e);

}
