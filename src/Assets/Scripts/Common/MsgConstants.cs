/*
 * Message identifiers as string constants, each value equal to the number in its name. Most form a
 * run from 10001 to 10351, and a few sit outside it. Because the values are strings, a match needs
 * exact text, so "10001" never equals 10001 or "010001". Each constant is compiled into the code
 * that uses it, and a change takes effect only when that code is rebuilt.
 */
using UnityEngine;

public class MsgConstants {
	/// <summary>
	/// These four sit outside the main run: 10500, 11500 and 90001 here, plus the 11001–11003 group
	/// just below.
	/// </summary>
	public const string MSG_ID_10500 = "10500";
	public const string MSG_ID_11500 = "11500";

	public const string MSG_ID_11001 = "11001";
	public const string MSG_ID_11002 = "11002";
	public const string MSG_ID_11003 = "11003";

	public const string MSG_ID_90001 = "90001";

	/// <summary>
	/// The main run starts here and climbs, in small blank-line groups, up to 10351 at the end of
	/// the class.
	/// </summary>
	public const string MSG_ID_10001 = "10001";
	public const string MSG_ID_10002 = "10002";
	public const string MSG_ID_10003 = "10003";
	public const string MSG_ID_10004 = "10004";
	public const string MSG_ID_10005 = "10005";
	public const string MSG_ID_10006 = "10006";
	public const string MSG_ID_10007 = "10007";
	public const string MSG_ID_10008 = "10008";
	public const string MSG_ID_10009 = "10009";
	public const string MSG_ID_10010 = "10010";
	public const string MSG_ID_10011 = "10011";

	public const string MSG_ID_10012 = "10012";
	public const string MSG_ID_10013 = "10013";
	public const string MSG_ID_10014 = "10014";
	public const string MSG_ID_10015 = "10015";
	public const string MSG_ID_10016 = "10016";
	public const string MSG_ID_10017 = "10017";
	public const string MSG_ID_10018 = "10018";
	public const string MSG_ID_10019 = "10019";
	public const string MSG_ID_10020 = "10020";

	public const string MSG_ID_10021 = "10021";
	public const string MSG_ID_10022 = "10022";
	public const string MSG_ID_10023 = "10023";

	public const string MSG_ID_10024 = "10024";
	public const string MSG_ID_10025 = "10025";

	public const string MSG_ID_10026 = "10026";
	public const string MSG_ID_10027 = "10027";
	public const string MSG_ID_10028 = "10028";
	public const string MSG_ID_10029 = "10029";
	public const string MSG_ID_10030 = "10030";
	public const string MSG_ID_10031 = "10031";
	public const string MSG_ID_10032 = "10032";
	public const string MSG_ID_10033 = "10033";
	public const string MSG_ID_10034 = "10034";
	public const string MSG_ID_10035 = "10035";
	public const string MSG_ID_10036 = "10036";
	public const string MSG_ID_10037 = "10037";
	public const string MSG_ID_10038 = "10038";
	public const string MSG_ID_10039 = "10039";
	public const string MSG_ID_10040 = "10040";

	public const string MSG_ID_10041 = "10041";
	public const string MSG_ID_10042 = "10042";

	public const string MSG_ID_10043 = "10043";
	public const string MSG_ID_10044 = "10044";
	public const string MSG_ID_10045 = "10045";

	public const string MSG_ID_10046 = "10046";
	public const string MSG_ID_10047 = "10047";
	public const string MSG_ID_10048 = "10048";
	public const string MSG_ID_10049 = "10049";
	public const string MSG_ID_10050 = "10050";
	public const string MSG_ID_10051 = "10051";

	public const string MSG_ID_10052 = "10052";
	public const string MSG_ID_10053 = "10053";

	public const string MSG_ID_10054 = "10054";

	public const string MSG_ID_10055 = "10055";
	public const string MSG_ID_10056 = "10056";

	public const string MSG_ID_10057 = "10057";
	public const string MSG_ID_10058 = "10058";

	public const string MSG_ID_10059 = "10059";
	public const string MSG_ID_10060 = "10060";

	public const string MSG_ID_10061 = "10061";
	public const string MSG_ID_10062 = "10062";
	public const string MSG_ID_10063 = "10063";

	public const string MSG_ID_10064 = "10064";

	public const string MSG_ID_10065 = "10065";
	public const string MSG_ID_10066 = "10066";

	public const string MSG_ID_10067 = "10067";
	public const string MSG_ID_10068 = "10068";

	public const string MSG_ID_10069 = "10069";
	public const string MSG_ID_10070 = "10070";

	public const string MSG_ID_10071 = "10071";
	public const string MSG_ID_10072 = "10072";

	public const string MSG_ID_10073 = "10073";
	public const string MSG_ID_10074 = "10074";
	public const string MSG_ID_10075 = "10075";
	public const string MSG_ID_10076 = "10076";
	public const string MSG_ID_10077 = "10077";
	public const string MSG_ID_10078 = "10078";

	public const string MSG_ID_10079 = "10079";

	public const string MSG_ID_10080 = "10080";
	public const string MSG_ID_10081 = "10081";

	public const string MSG_ID_10082 = "10082";
	public const string MSG_ID_10083 = "10083";

	public const string MSG_ID_10084 = "10084";
	public const string MSG_ID_10085 = "10085";
	public const string MSG_ID_10086 = "10086";

	public const string MSG_ID_10087 = "10087";
	/// <summary>
	/// Written out of numeric order: 10089 and 10090 come before 10088, so scanning the file in
	/// order is not a numeric lookup.
	/// </summary>
	public const string MSG_ID_10089 = "10089";
	public const string MSG_ID_10090 = "10090";
	public const string MSG_ID_10088 = "10088";

	public const string MSG_ID_10091 = "10091";
	public const string MSG_ID_10092 = "10092";
	public const string MSG_ID_10093 = "10093";
	public const string MSG_ID_10094 = "10094";
	public const string MSG_ID_10095 = "10095";
	public const string MSG_ID_10096 = "10096";
	public const string MSG_ID_10097 = "10097";

	public const string MSG_ID_10098 = "10098";
	public const string MSG_ID_10099 = "10099";
	public const string MSG_ID_10100 = "10100";
	public const string MSG_ID_10101 = "10101";
	public const string MSG_ID_10102 = "10102";
	public const string MSG_ID_10103 = "10103";
	public const string MSG_ID_10104 = "10104";
	public const string MSG_ID_10105 = "10105";

	public const string MSG_ID_10106 = "10106";
	public const string MSG_ID_10107 = "10107";
	public const string MSG_ID_10108 = "10108";
	public const string MSG_ID_10109 = "10109";

	public const string MSG_ID_10110 = "10110";
	public const string MSG_ID_10111 = "10111";


	public const string MSG_ID_10112 = "10112";
	public const string MSG_ID_10113 = "10113";
	public const string MSG_ID_10114 = "10114";
	public const string MSG_ID_10115 = "10115";
	public const string MSG_ID_10116 = "10116";
	public const string MSG_ID_10117 = "10117";
	public const string MSG_ID_10118 = "10118";
	public const string MSG_ID_10119 = "10119";
	public const string MSG_ID_10120 = "10120";
	public const string MSG_ID_10121 = "10121";

	/// <summary>
	/// Here 10123 is declared before 10122, the same kind of swap as the 10088 group.
	/// </summary>
	public const string MSG_ID_10123 = "10123";
	public const string MSG_ID_10122 = "10122";

	public const string MSG_ID_10124 = "10124";
	public const string MSG_ID_10125 = "10125";
	public const string MSG_ID_10126 = "10126";

	public const string MSG_ID_10127 = "10127";
	public const string MSG_ID_10128 = "10128";

	public const string MSG_ID_10129 = "10129";
	public const string MSG_ID_10130 = "10130";
	public const string MSG_ID_10131 = "10131";
	public const string MSG_ID_10132 = "10132";
	public const string MSG_ID_10133 = "10133";
	public const string MSG_ID_10134 = "10134";
	public const string MSG_ID_10135 = "10135";
	public const string MSG_ID_10136 = "10136";
	public const string MSG_ID_10137 = "10137";
	public const string MSG_ID_10138 = "10138";
	public const string MSG_ID_10139 = "10139";
	public const string MSG_ID_10140 = "10140";
	public const string MSG_ID_10141 = "10141";
	public const string MSG_ID_10142 = "10142";
	public const string MSG_ID_10143 = "10143";
	public const string MSG_ID_10144 = "10144";
	public const string MSG_ID_10145 = "10145";
	public const string MSG_ID_10146 = "10146";
	public const string MSG_ID_10147 = "10147";
	public const string MSG_ID_10148 = "10148";
	public const string MSG_ID_10149 = "10149";
	public const string MSG_ID_10150 = "10150";
	public const string MSG_ID_10151 = "10151";

	public const string MSG_ID_10152 = "10152";
	public const string MSG_ID_10153 = "10153";
	public const string MSG_ID_10154 = "10154";
	public const string MSG_ID_10155 = "10155";
	public const string MSG_ID_10156 = "10156";

	/// <summary>
	/// The numbers jump here: no constant has the value 10157 or 10158.
	/// </summary>
	public const string MSG_ID_10159 = "10159";
	public const string MSG_ID_10160 = "10160";
	public const string MSG_ID_10161 = "10161";

	/// <summary>
	/// Likewise no constant holds 10162 or 10163; the run resumes at 10164.
	/// </summary>
	public const string MSG_ID_10164 = "10164";
	public const string MSG_ID_10165 = "10165";
	public const string MSG_ID_10166 = "10166";
	public const string MSG_ID_10167 = "10167";

	public const string MSG_ID_10168 = "10168";
	public const string MSG_ID_10169 = "10169";
	public const string MSG_ID_10170 = "10170";
	public const string MSG_ID_10171 = "10171";
	public const string MSG_ID_10172 = "10172";

	public const string MSG_ID_10173 = "10173";

	public const string MSG_ID_10174 = "10174";
	public const string MSG_ID_10175 = "10175";
	public const string MSG_ID_10176 = "10176";
	public const string MSG_ID_10177 = "10177";
	public const string MSG_ID_10178 = "10178";

	public const string MSG_ID_10179 = "10179";

	public const string MSG_ID_10180 = "10180";
	public const string MSG_ID_10181 = "10181";

	public const string MSG_ID_10182 = "10182";

	public const string MSG_ID_10183 = "10183";
	public const string MSG_ID_10184 = "10184";

	public const string MSG_ID_10185 = "10185";
	public const string MSG_ID_10186 = "10186";

	public const string MSG_ID_10187 = "10187";

	public const string MSG_ID_10188 = "10188";
	public const string MSG_ID_10189 = "10189";

	public const string MSG_ID_10190 = "10190";

	public const string MSG_ID_10191 = "10191";
	public const string MSG_ID_10192 = "10192";

	public const string MSG_ID_10193 = "10193";
	public const string MSG_ID_10194 = "10194";
	public const string MSG_ID_10195 = "10195";
	public const string MSG_ID_10196 = "10196";
	public const string MSG_ID_10197 = "10197";
	public const string MSG_ID_10198 = "10198";
	public const string MSG_ID_10199 = "10199";

	public const string MSG_ID_10200 = "10200";
	public const string MSG_ID_10201 = "10201";

	public const string MSG_ID_10202 = "10202";
	public const string MSG_ID_10203 = "10203";
	public const string MSG_ID_10204 = "10204";
	public const string MSG_ID_10205 = "10205";
	public const string MSG_ID_10206 = "10206";
	public const string MSG_ID_10207 = "10207";
	public const string MSG_ID_10208 = "10208";
	public const string MSG_ID_10209 = "10209";
	public const string MSG_ID_10210 = "10210";
	public const string MSG_ID_10211 = "10211";
	public const string MSG_ID_10212 = "10212";

	public const string MSG_ID_10213 = "10213";
	public const string MSG_ID_10214 = "10214";

	public const string MSG_ID_10215 = "10215";
	public const string MSG_ID_10216 = "10216";

	public const string MSG_ID_10217 = "10217";
	public const string MSG_ID_10218 = "10218";

	public const string MSG_ID_10219 = "10219";

	public const string MSG_ID_10220 = "10220";
	public const string MSG_ID_10221 = "10221";
	public const string MSG_ID_10222 = "10222";
	public const string MSG_ID_10223 = "10223";
	public const string MSG_ID_10224 = "10224";
	public const string MSG_ID_10225 = "10225";
	public const string MSG_ID_10226 = "10226";
	public const string MSG_ID_10227 = "10227";
	public const string MSG_ID_10228 = "10228";

	public const string MSG_ID_10229 = "10229";
	public const string MSG_ID_10230 = "10230";

	public const string MSG_ID_10231 = "10231";
	public const string MSG_ID_10232 = "10232";
	public const string MSG_ID_10233 = "10233";
	public const string MSG_ID_10234 = "10234";
	public const string MSG_ID_10235 = "10235";
	public const string MSG_ID_10236 = "10236";
	public const string MSG_ID_10237 = "10237";
	public const string MSG_ID_10238 = "10238";
	public const string MSG_ID_10239 = "10239";
	public const string MSG_ID_10240 = "10240";
	public const string MSG_ID_10241 = "10241";
	public const string MSG_ID_10242 = "10242";
	public const string MSG_ID_10243 = "10243";
	public const string MSG_ID_10244 = "10244";
	public const string MSG_ID_10245 = "10245";

	/// <summary>
	/// 10247 to 10249 come before 10246, which is declared on its own below them.
	/// </summary>
	public const string MSG_ID_10247 = "10247";
	public const string MSG_ID_10248 = "10248";
	public const string MSG_ID_10249 = "10249";

	public const string MSG_ID_10246 = "10246";

	public const string MSG_ID_10250 = "10250";

	public const string MSG_ID_10251 = "10251";

	public const string MSG_ID_10252 = "10252";
	public const string MSG_ID_10253 = "10253";
	public const string MSG_ID_10254 = "10254";
	public const string MSG_ID_10255 = "10255";
	public const string MSG_ID_10256 = "10256";

	public const string MSG_ID_10257 = "10257";
	public const string MSG_ID_10258 = "10258";
	public const string MSG_ID_10259 = "10259";
	public const string MSG_ID_10260 = "10260";
	public const string MSG_ID_10261 = "10261";
	public const string MSG_ID_10262 = "10262";
	public const string MSG_ID_10263 = "10263";

	public const string MSG_ID_10264 = "10264";
	public const string MSG_ID_10265 = "10265";

	public const string MSG_ID_10266 = "10266";

	public const string MSG_ID_10267 = "10267";

	public const string MSG_ID_10268 = "10268";
	public const string MSG_ID_10269 = "10269";

	/// <summary>
	/// No constant has the value 10270 or 10271.
	/// </summary>
	public const string MSG_ID_10272 = "10272";
	public const string MSG_ID_10273 = "10273";

	public const string MSG_ID_10274 = "10274";
	public const string MSG_ID_10275 = "10275";
	public const string MSG_ID_10276 = "10276";

	/// <summary>
	/// No constant has the value 10277 or 10278; from here to the end each constant holds the next
	/// number.
	/// </summary>
	public const string MSG_ID_10279 = "10279";
	public const string MSG_ID_10280 = "10280";
	public const string MSG_ID_10281 = "10281";
	public const string MSG_ID_10282 = "10282";

	public const string MSG_ID_10283 = "10283";
	public const string MSG_ID_10284 = "10284";
	public const string MSG_ID_10285 = "10285";

	public const string MSG_ID_10286 = "10286";
	public const string MSG_ID_10287 = "10287";
	public const string MSG_ID_10288 = "10288";
	public const string MSG_ID_10289 = "10289";
	public const string MSG_ID_10290 = "10290";
	public const string MSG_ID_10291 = "10291";
	public const string MSG_ID_10292 = "10292";

	public const string MSG_ID_10293 = "10293";

	public const string MSG_ID_10294 = "10294";
	public const string MSG_ID_10295 = "10295";
	public const string MSG_ID_10296 = "10296";
	public const string MSG_ID_10297 = "10297";

	public const string MSG_ID_10298 = "10298";

	public const string MSG_ID_10299 = "10299";

	public const string MSG_ID_10300 = "10300";

	public const string MSG_ID_10301 = "10301";

	public const string MSG_ID_10302 = "10302";

	public const string MSG_ID_10303 = "10303";

	public const string MSG_ID_10304 = "10304";

	public const string MSG_ID_10305 = "10305";

	public const string MSG_ID_10306 = "10306";

	public const string MSG_ID_10307 = "10307";

	public const string MSG_ID_10308 = "10308";

	public const string MSG_ID_10309 = "10309";

	public const string MSG_ID_10310 = "10310";

	public const string MSG_ID_10311 = "10311";

	public const string MSG_ID_10312 = "10312";

	public const string MSG_ID_10313 = "10313";

	public const string MSG_ID_10314 = "10314";
	public const string MSG_ID_10315 = "10315";

	public const string MSG_ID_10316 = "10316";
	public const string MSG_ID_10317 = "10317";
	public const string MSG_ID_10318 = "10318";
	public const string MSG_ID_10319 = "10319";

	public const string MSG_ID_10320 = "10320";
	public const string MSG_ID_10321 = "10321";

	public const string MSG_ID_10322 = "10322";
	public const string MSG_ID_10323 = "10323";

	public const string MSG_ID_10324 = "10324";
	public const string MSG_ID_10325 = "10325";
	public const string MSG_ID_10326 = "10326";

	public const string MSG_ID_10327 = "10327";

	public const string MSG_ID_10328 = "10328";

	public const string MSG_ID_10329 = "10329";
	public const string MSG_ID_10330 = "10330";

	public const string MSG_ID_10331 = "10331";

	public const string MSG_ID_10332 = "10332";

	public const string MSG_ID_10333 = "10333";

	public const string MSG_ID_10334 = "10334";

	public const string MSG_ID_10335 = "10335";

	public const string MSG_ID_10336 = "10336";

	public const string MSG_ID_10337 = "10337";
	public const string MSG_ID_10338 = "10338";
	public const string MSG_ID_10339 = "10339";
	public const string MSG_ID_10340 = "10340";
	public const string MSG_ID_10341 = "10341";

	public const string MSG_ID_10342 = "10342";

	public const string MSG_ID_10343 = "10343";

	public const string MSG_ID_10344 = "10344";

	public const string MSG_ID_10345 = "10345";

	public const string MSG_ID_10346 = "10346";

	public const string MSG_ID_10347 = "10347";

	public const string MSG_ID_10348 = "10348";

	public const string MSG_ID_10349 = "10349";

	public const string MSG_ID_10350 = "10350";

	/// <summary>
	/// The compiler does not flag two constants with the same value, so a new identifier must be
	/// checked by hand against the values above.
	/// </summary>
	public const string MSG_ID_10351 = "10351";
}
