/*
 * Holds the option that lets MainDataAsset import data automatically on the first read of its
 * dependency list; it is off unless the constructor is given true.
 */
namespace GraphOfSystemDependencies.Structures
{
    public class DataAssetSettings
    {
        public bool IsAutoImportAllowed
        {
            get
            {
                return _isAutoImportAllowed;
            }
            set
            {
                _isAutoImportAllowed = value;
            }
        }
        private bool _isAutoImportAllowed = false;



        public DataAssetSettings(bool allowAutoImport = false)
        {
            IsAutoImportAllowed = allowAutoImport;
        }
    }
}
