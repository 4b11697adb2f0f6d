// 原生层回调（经 Native.Callback 按调用 id 派发），参数是原生层传回的字符串
public delegate void NativeCallback(object param);
