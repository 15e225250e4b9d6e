/*
 * Lists the two file dialog kinds, Open and Save.
 */
namespace AlmeLin.IO
{
    public enum DialogType 
    { 
        Open, Save 
    }
}
