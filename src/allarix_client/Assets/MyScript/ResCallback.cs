// Callback of Store.GetRes: the resource's path, the loaded resource, the parameter given with the request.
public delegate void ResCallback(string path, object obj, object param);
