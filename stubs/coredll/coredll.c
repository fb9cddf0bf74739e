/* Stand-in for the Pocket PC's coredll.dll: the three registry calls Triangulator makes, answering
   HKEY_CURRENT_USER \ControlPanel\Owner, value Owner, as the device does. Here the owner is the
   account that runs the program: its full name from the password database, else its login name. */
#include <iconv.h>
#include <pwd.h>
#include <string.h>
#include <unistd.h>

#define HKEY_CURRENT_USER 0x80000001u
#define OWNER_KEY 1u
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_MORE_DATA 234
#define REG_BINARY 3

int RegOpenKeyEx(unsigned int hKey, const char *lpSubKey, int ulOptions, int samDesired, unsigned int *phkResult)
{
	if (hKey != HKEY_CURRENT_USER || strcmp(lpSubKey, "\\ControlPanel\\Owner") != 0)
		return ERROR_FILE_NOT_FOUND;
	*phkResult = OWNER_KEY;
	return 0;
}

int RegCloseKey(unsigned int hKey)
{
	return 0;
}

/* the owner's name in UTF-16LE with a closing null; the size alone when no buffer is given */
int RegQueryValueEx(unsigned int hKey, const char *lpValueName, int lpReserved, int *lpType, unsigned char *lpData, int *lpcbData)
{
	struct passwd *pw = getpwuid(getuid());
	char name[256] = "", owner[2 * sizeof name];
	char *in = name, *out = owner;
	size_t inLeft, outLeft = sizeof owner;
	iconv_t cd;
	int size;

	if (hKey != OWNER_KEY || strcmp(lpValueName, "Owner") != 0)
		return ERROR_FILE_NOT_FOUND;
	if (pw != NULL)
	{
		strncpy(name, pw->pw_gecos, sizeof name - 1);
		name[strcspn(name, ",")] = '\0';
		if (name[0] == '\0')
			strncpy(name, pw->pw_name, sizeof name - 1);
	}
	inLeft = strlen(name) + 1;
	cd = iconv_open("UTF-16LE", "UTF-8");
	iconv(cd, &in, &inLeft, &out, &outLeft);
	iconv_close(cd);
	size = (int)(out - owner);

	*lpType = REG_BINARY;
	if (lpData != NULL && *lpcbData < size)
	{
		*lpcbData = size;
		return ERROR_MORE_DATA;
	}
	if (lpData != NULL)
		memcpy(lpData, owner, size);
	*lpcbData = size;
	return 0;
}
