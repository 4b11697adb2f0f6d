// Callbacks of ParkMgr's requests, carried in the request's JSON until the reply.
public delegate void SimpleCall();
public delegate void SimpleMsgCall(JSONObject jo);
public delegate void UserCall(User u, object param);
public delegate void VisitCall(string uId, object param);
