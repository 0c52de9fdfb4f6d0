using System.ComponentModel;
using System.Configuration;

namespace DevX85.Properties {
    
    internal sealed partial class Settings {
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        // Mono zapisuje nastavení, která mají stále výchozí hodnotu, jako prázdná (písmo by se
        // po restartu ztratilo); před uložením se proto všechna nastaví na svou hodnotu.
        private void SettingsSavingEventHandler(object sender, CancelEventArgs e) {
            foreach (SettingsProperty p in this.Properties) {
                this[p.Name] = this[p.Name];
            }
        }
    }
}
