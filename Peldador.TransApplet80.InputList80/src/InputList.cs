using System;

namespace Peldador.TransApplet80.InputList80
{
    /// <summary>
    /// The images an InputModule found, in processing order.
    /// </summary>
    public class InputList
    {
        /// <summary>
        /// Absolute paths of the images.
        /// </summary>
        public String[] imageAbsoultePath = new String[0];
    }
}
