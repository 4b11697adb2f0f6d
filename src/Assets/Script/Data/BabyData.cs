using System;

public class BabyData : BaseData
{
    public String uuid;             // ID
    public String userId;           // 用户ID
    public int dogId;               // 狗狗ID
    public String tUserId;          // 配种者的内服ID
    public int tDogId;              // 配种的狗狗ID
    public String dogType;          // 狗狗类型
    public String dogSex;           // 宝宝的性别
    public String relation;         // 品种
    public String dogCode;          // 狗狗编码格式。英文+数字格式 9e3579315afa
    public int state;               // 狗狗状态 1 未给生 2 孕育中 3 已生产
    public String matherName;       // 母亲的名字
    public String hunxue;           // 混血标识

    public BabyData() { }
}
