/// <summary>
/// 由两个不同类中的元素组成一个数据结构
/// 适用于有位置关系的对象
/// </summary>
public class DualObj<T1, T2>{
    public T1 obj1;
    public T2 obj2;
}
