// 账号PLUS信息（ERP 公共接口的返回）在转换类里只有一种：TALBEREN.Application.ToolEntity.ResGetWinAccountPLUSInfo
global using ResGetWinAccountPLUSInfo = TALBEREN.Application.ToolEntity.ResGetWinAccountPLUSInfo;
