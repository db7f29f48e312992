// Plain stand-in for the UI library's font asset (UIFont): an asset with a name, inherited from UnityEngine.Object.
public class UIFont : UnityEngine.Object { }
