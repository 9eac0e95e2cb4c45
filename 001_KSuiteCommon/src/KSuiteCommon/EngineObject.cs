/*
 * Holds three strings, engine, model and code, set at construction; each can still be changed
 * afterwards.
 */
using System;
using System.Windows.Forms;


namespace KSuiteCommon
{
    public class EngineObject
    {
        public EngineObject(String E, String M, String C)
        {
            Engine = E;
            Model = M;
            Code = C;
        }

        public String Engine { set; get; }
        public String  Model{ set; get; }
        public String  Code{ set; get; }
    }
}
