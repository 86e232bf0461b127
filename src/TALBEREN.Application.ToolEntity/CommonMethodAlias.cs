// 公共方法 CommonMethod 在 Learun.Util.Common；first-commit 文件只引用 Learun.Util 时也用它
global using CommonMethod = Learun.Util.Common.CommonMethod;
