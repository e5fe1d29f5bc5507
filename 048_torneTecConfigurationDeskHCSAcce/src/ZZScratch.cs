namespace torneTec.ConfigurationDesk.HCSAccess.Property { class ZZ1 {} }
