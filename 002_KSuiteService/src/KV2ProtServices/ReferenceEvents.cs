#pragma warning disable 1591

namespace KSuiteService.KV2ProtServices {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    public delegate void pck_d1CompletedEventHandler(object sender, pck_d1CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    public delegate void pck_d2CompletedEventHandler(object sender, pck_d2CompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2046.0")]
    public delegate void sendsetuplogCompletedEventHandler(object sender, sendsetuplogCompletedEventArgs e);
}

#pragma warning restore 1591
