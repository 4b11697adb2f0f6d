// Tab of IWantOpenStoreUI: my stores, or opening a store.
public enum IWantOpenUIType
{
    E_MY_STORE,
    E_OPEN_STORE
}
