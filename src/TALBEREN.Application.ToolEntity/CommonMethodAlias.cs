// 公共方法 CommonMethod 在 Learun.Util.Common；只引用 Learun.Util 的文件也用它
global using CommonMethod = Learun.Util.Common.CommonMethod;
