/*
 * Pairs an element's string value with a byte array, holding both by reference and exposing them
 * through read-write properties with no checks or copying.
 */
namespace LabelExpert
{
    class ElementInstructionBuffer
    {
        string elementValue;
        byte[] instructionBuffer;

        /// <summary>
        /// Neither argument is checked, so either field may start out null.
        /// </summary>
        public ElementInstructionBuffer(string value, byte[] buffer)
        {
            this.elementValue = value;
            this.instructionBuffer = buffer;
        }

        // -- get set methods here

        public string ElementValue
        {
            get
            {
                return elementValue;
            }
            set
            {
                elementValue = value;
            }
        }

        public byte[] InstructionBuffer
        {
            get
            {
                return instructionBuffer;
            }
            set
            {
                instructionBuffer = value;
            }
        }
    }
}
