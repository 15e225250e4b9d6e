/*
 * Lists the kinds of work task, with fixed values 0 to 2.
 */
namespace AlmeLin.Engine
{    
    public enum TaskType
    {        
        GetEepromData = 0, 
        GetDirListFromLanguageFolder = 1, 
        LoadSwPackages = 2
    }
}
