// 接口返回码的简称：Code.Xxx 即 EnumCode.Xxx
global using Code = Learun.Util.EnumCode;
